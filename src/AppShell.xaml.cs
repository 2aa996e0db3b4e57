/*
 * Registers the three entry pages as named routes, so view models can push them with
 * Shell.GoToAsync and a query string.
 */
using LevelUp.Views;

namespace LevelUp;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        Routing.RegisterRoute(nameof(JournalEntryPage), typeof(JournalEntryPage));
        Routing.RegisterRoute(nameof(GoalEntryPage), typeof(GoalEntryPage));
        Routing.RegisterRoute(nameof(TodoEntryPage), typeof(TodoEntryPage));
    }
}

/*
 * Builds the page's markup, then makes the view model passed to the constructor the source for its
 * bindings.
 */
using LevelUp.ViewModels;
namespace LevelUp.Views;

public partial class JournalEntryPage : ContentPage
{
    public JournalEntryPage(JournalEntryViewModel vm)
    {
        InitializeComponent();
        BindingContext = vm;
    }
}

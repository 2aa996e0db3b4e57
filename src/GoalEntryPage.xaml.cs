using LevelUp.ViewModels;

namespace LevelUp.Views;

public partial class GoalEntryPage : ContentPage
{
    /// <summary>
    /// View model arrives by constructor injection; page supplies no data itself.
    /// </summary>
    public GoalEntryPage(GoalEntryViewModel vm)
    {
        InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against this view model.
        BindingContext = vm;
    }
}

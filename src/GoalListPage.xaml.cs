/*
 * Shows the goal list view model and reloads its goals each time the page appears, such as after
 * returning from an edit.
 */
using LevelUp.ViewModels;

namespace LevelUp.Views;

public partial class GoalListPage : ContentPage
{
    private readonly GoalListViewModel _vm;

    public GoalListPage(GoalListViewModel vm)
    {
        InitializeComponent();
        BindingContext = _vm = vm;
    }

    protected override void OnAppearing() => _vm.LoadCommand.Execute(null);
}

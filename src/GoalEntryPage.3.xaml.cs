using LevelUp.ViewModels;
using LevelUp.Data;
using LevelUp.Services;

namespace LevelUp.Views;

public partial class GoalEntryPage : ContentPage
{
	/// <summary>
	/// View model is injected by the caller; the page only binds it.
	/// </summary>
	public GoalEntryPage(GoalEntryViewModel viewModel)
	{
		InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against it.
        BindingContext = viewModel;
	}
}

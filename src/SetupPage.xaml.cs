/*
 * Builds the page from its compiled XAML layout, then binds the page to the injected
 * SetupViewModel.
 */
using LevelUp.ViewModels;
using Microsoft.Maui.Controls.Xaml;

namespace LevelUp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SetupPage : ContentPage
{
	public SetupPage(SetupViewModel vm)
	{
		InitializeComponent();
		BindingContext = vm;
	}
}

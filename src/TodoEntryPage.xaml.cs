/*
 * Page that takes its view model through the constructor and binds to it.
 */
using LevelUp.ViewModels;

namespace LevelUp.Views;

public partial class TodoEntryPage : ContentPage
{
    public TodoEntryPage(TodoEntryViewModel vm)
    {
        InitializeComponent();
        // Bindings in the page's markup resolve against this view model.
        BindingContext = vm;
    }
}

/*
 * Shows a list of journal entries whose row layout is built in code. Each row can be tapped to
 * open the entry or swiped to delete it. The page gets its view model through the constructor and
 * installs the row template before setting the binding context. It reloads the entries each time
 * it appears. Row commands reach the view model by searching ancestors for a JournalListViewModel
 * binding context, while the labels bind to the row's own item.
 */
using LevelUp.ViewModels;

namespace LevelUp.Views;

public partial class JournalListPage : ContentPage
{
    private readonly JournalListViewModel _vm;
    public JournalListPage(JournalListViewModel vm)
    { InitializeComponent(); EntriesView.ItemTemplate = CreateItemTemplate(); BindingContext = _vm = vm; }
    /// <summary>
    /// Runs every time the page appears, so the list is reloaded when the user returns from another
    /// page.
    /// </summary>
    protected override void OnAppearing() => _vm.LoadCommand.Execute(null);

    private DataTemplate CreateItemTemplate() => new DataTemplate(() =>
    {
        var deleteItem = new SwipeItem { Text = "Delete", BackgroundColor = Colors.Red };
        // Each row's binding context is the entry, so the command is looked up on the ancestor
        // view model. The "." binding then passes the entry itself as the parameter.
        deleteItem.SetBinding(MenuItem.CommandProperty, new Binding("DeleteCommand", source: ViewModelSource()));
        deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));

        var swipe = new SwipeView { RightItems = new SwipeItems { deleteItem } };

        var grid = new Grid
        {
            Padding = new Thickness(16, 12),
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto))
        };

        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("OpenCommand", source: ViewModelSource()));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        grid.GestureRecognizers.Add(tap);

        var textLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation, MaxLines = 2 };
        textLabel.SetBinding(Label.TextProperty, new Binding("DisplayText"));

        var stringToBool = FindConverter("StringToBoolConverter");

        var moodLabel = new Label { FontSize = 12, TextColor = Colors.Gray };
        moodLabel.SetBinding(Label.TextProperty, new Binding("Mood"));
        // Visibility is bound to the same Mood property through the converter.
        moodLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Mood", converter: stringToBool));

        var activityLabel = new Label { FontSize = 12, TextColor = Colors.CornflowerBlue };
        activityLabel.SetBinding(Label.TextProperty, new Binding("Activity"));
        activityLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Activity", converter: stringToBool));

        var tags = new HorizontalStackLayout { Spacing = 8 };
        tags.Children.Add(moodLabel);
        tags.Children.Add(activityLabel);

        var body = new VerticalStackLayout();
        body.Children.Add(textLabel);
        body.Children.Add(tags);
        grid.Children.Add(body);

        var dateLabel = new Label
        {
            FontSize = 11,
            TextColor = Colors.Gray,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(8, 2, 0, 0)
        };
        // The Auto column takes only the date's width, and the Star column gives the text body the
        // rest.
        Grid.SetColumn(dateLabel, 1);
        dateLabel.SetBinding(Label.TextProperty, new Binding("EnteredDate", converter: FindConverter("EntryDateConverter")));
        grid.Children.Add(dateLabel);

        swipe.Content = grid;
        return swipe;
    });

    private static RelativeBindingSource ViewModelSource() =>
        new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(JournalListViewModel));

    private IValueConverter FindConverter(string key)
    {
        // Page resources are checked before application resources. A value found under the key
        // that is not an IValueConverter becomes null.
        if (Resources.TryGetValue(key, out var value) || (Application.Current?.Resources.TryGetValue(key, out value) ?? false))
            return value as IValueConverter;
        return null;
    }
}

// Stand-in for the phone: starts the app as a MAUI platform head would, shows the current page as
// text and carries out a user's taps and typing. No MAUI platform runs on Linux.
using System.Globalization;
using System.Reflection;
using System.Text;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Dispatching;
using System.Windows.Input;

namespace LevelUp.Host;

public class Phone
{
    private readonly List<Action<string>> _actions = [];
    private readonly Dictionary<int, Action> _swipes = [];
    private readonly Dictionary<CollectionView, List<Element>> _rows = [];
    private Page _shown;

    public static Phone Start()
    {
        DispatcherProvider.SetCurrent(new ImmediateDispatcher());
        typeof(Share).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, [new PrintingShare()]);
        var mauiApp = MauiProgram.CreateMauiApp();
        var context = new MauiContext(mauiApp.Services);
        var app = mauiApp.Services.GetRequiredService<IApplication>();
        var window = app.CreateWindow(new ActivationState(context));
        var handler = new WindowHandler();
        handler.SetMauiContext(context);
        window.Handler = handler;
        window.Created();
        return new Phone();
    }

    public string Screen()
    {
        _actions.Clear();
        _swipes.Clear();
        var shell = Shell.Current;
        ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
        var page = shell.CurrentPage;
        // Appearing and disappearing are sent only when a drawn screen shows a different page from
        // the last draw, not at the moment of navigation as on a device.
        if (page != _shown)
        {
            (_shown as IPageController)?.SendDisappearing();
            _shown = page;
            ((IPageController)page).SendAppearing();
        }
        var screen = new StringBuilder($"== {page.Title} ==\n");
        if (shell.CurrentItem is TabBar tabs)
            screen.AppendLine("Tabs: " + string.Join(" | ", tabs.Items.Select(t => t == tabs.CurrentItem ? $"[{t.Title}]" : t.Title)));
        foreach (var item in page.ToolbarItems)
            Act(screen, $"({item.Text})", _ => Execute(item.Command, item.CommandParameter));
        Show(screen, ((ContentPage)page).Content);
        return screen.ToString();
    }

    public void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var argument = words.ElementAtOrDefault(1);
        switch (words[0])
        {
            case "back":
                Shell.Current.GoToAsync("..").Wait();
                break;
            case "tab":
                var tabs = Shell.Current.CurrentItem;
                tabs.CurrentItem = tabs.Items.First(t => string.Equals(t.Title, argument, StringComparison.OrdinalIgnoreCase));
                break;
            case "swipe":
                _swipes[int.Parse(argument!)]();
                break;
            default:
                _actions[int.Parse(words[0]) - 1](argument);
                break;
        }
    }

    private void Act(StringBuilder screen, string text, Action<string> action)
    {
        _actions.Add(action);
        screen.AppendLine($"{_actions.Count}. {text}");
    }

    private static void Execute(ICommand command, object parameter)
    {
        command?.Execute(parameter);
        (command as IAsyncRelayCommand)?.ExecutionTask?.Wait();
    }

    private void Show(StringBuilder screen, Element element)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        switch (element)
        {
            case Label label:
                screen.AppendLine(label.Text);
                break;
            case InputView input:
                var value = input is Entry { IsPassword: true } ? new string('*', input.Text?.Length ?? 0) : input.Text;
                Act(screen, $"<{input.Placeholder}> {value}", text => input.Text = text);
                break;
            case Button button:
                Act(screen, $"[{button.Text}]", _ => Execute(button.Command, button.CommandParameter));
                break;
            case Switch toggle:
                Act(screen, $"switch {(toggle.IsToggled ? "on" : "off")}", _ => toggle.IsToggled = !toggle.IsToggled);
                break;
            case CheckBox box:
                Act(screen, $"check box {(box.IsChecked ? "on" : "off")}", _ => box.IsChecked = !box.IsChecked);
                break;
            case Picker picker:
                Act(screen, $"{picker.Title}: {string.Join(" | ", picker.Items)} -> {(picker.SelectedIndex < 0 ? "" : picker.Items[picker.SelectedIndex])}",
                    text => picker.SelectedIndex = picker.Items.IndexOf(text));
                break;
            case DatePicker date:
                Act(screen, $"date {date.Date:yyyy-MM-dd}", text => date.Date = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                break;
            case Slider slider:
                Act(screen, $"slider {slider.Value}", text => slider.Value = double.Parse(text, CultureInfo.InvariantCulture));
                break;
            case CollectionView list:
                ShowRows(screen, list);
                break;
            default:
                foreach (var child in ((IVisualTreeElement)element).GetVisualChildren())
                    Show(screen, (Element)child);
                break;
        }
    }

    // A CollectionView draws nothing off a device: each item gets its row from the template, as a
    // logical child of the list so that bindings to the page's view model reach it.
    private void ShowRows(StringBuilder screen, CollectionView list)
    {
        foreach (var old in _rows.GetValueOrDefault(list, []))
            list.RemoveLogicalChild(old);
        var rows = _rows[list] = [];
        var items = list.ItemsSource?.Cast<object>().ToList() ?? [];
        if (items.Count == 0 && list.EmptyView is string empty)
            screen.AppendLine(empty);
        foreach (var item in items)
        {
            var row = (View)list.ItemTemplate.CreateContent();
            row.BindingContext = item;
            list.AddLogicalChild(row);
            rows.Add(row);
            var text = new StringBuilder();
            Show(text, row);
            var views = row.GetVisualTreeDescendants().OfType<View>().ToList();
            // Only the first tap recognizer found in a row can be run, unlike a device, where each
            // one in the row responds to taps.
            var tap = views.SelectMany(v => v.GestureRecognizers).OfType<TapGestureRecognizer>().FirstOrDefault();
            Act(screen, "row: " + text.ToString().Trim().ReplaceLineEndings(" · "), _ => Execute(tap?.Command, tap?.CommandParameter));
            // Only the first right swipe item of a row can be run, through that row's number;
            // other swipe items offered on a device are not reachable.
            var swipe = views.OfType<SwipeView>().SelectMany(s => s.RightItems).OfType<SwipeItem>().FirstOrDefault();
            if (swipe != null)
                _swipes[_actions.Count] = () => Execute(swipe.Command, swipe.CommandParameter);
        }
    }
}

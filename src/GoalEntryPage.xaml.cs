/*
 * Builds a goal form in code and binds its controls by property name to the view model passed to
 * the constructor. The form scrolls above a fixed save button. Sections appear or hide based on
 * view-model flags such as IsExisting, HasProgressHistory and the two date switches. A data
 * trigger hides the complete button once IsCompleted is true.
 */
using LevelUp.Models;
using LevelUp.ViewModels;
using Microsoft.Maui.Layouts;

namespace LevelUp.Views;

public partial class GoalEntryPage : ContentPage
{
    public GoalEntryPage(GoalEntryViewModel vm)
    {
        InitializeComponent();
        // The bindings set in InitializeComponent resolve only once this view model becomes the
        // context.
        BindingContext = vm;
    }

    private void InitializeComponent()
    {
        var accent = Color.FromArgb("#5C35D9");
        var accentSoft = Color.FromArgb("#7E57C2");
        var chipBorder = Color.FromArgb("#C5CAE9");
        var stringToBool = (IValueConverter)Application.Current!.Resources["StringToBoolConverter"];

        Title = "Goal";

        var form = new VerticalStackLayout
        {
            Padding = new Thickness(16),
            Spacing = 12
        };

        var header = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }
        };
        header.SetBinding(VisualElement.IsVisibleProperty, "IsExisting");

        var enteredDate = new Label { FontSize = 12, TextColor = Colors.Gray };
        enteredDate.SetBinding(Label.TextProperty, "EnteredDateDisplay");
        enteredDate.SetBinding(VisualElement.IsVisibleProperty, "EnteredDateDisplay", converter: stringToBool);
        header.Add(enteredDate, 0);

        var tier = new Label { FontSize = 12, TextColor = accent };
        tier.SetBinding(Label.TextProperty, "TierLabel");
        tier.SetBinding(VisualElement.IsVisibleProperty, "TierLabel", converter: stringToBool);
        header.Add(tier, 1);
        form.Add(header);

        var nextTier = new Label { FontSize = 11, TextColor = accentSoft, HorizontalOptions = LayoutOptions.End };
        nextTier.SetBinding(Label.TextProperty, "NextTierLabel");
        nextTier.SetBinding(VisualElement.IsVisibleProperty, "NextTierLabel", converter: stringToBool);
        form.Add(nextTier);

        form.Add(new Label { Text = "Goal" });

        var goalEditor = new Editor { HeightRequest = 100, AutoSize = EditorAutoSizeOption.TextChanges };
        goalEditor.SetBinding(Editor.TextProperty, "GoalText");
        form.Add(goalEditor);

        var goalLength = new Label { FontSize = 11, TextColor = Colors.Gray, HorizontalOptions = LayoutOptions.End };
        goalLength.SetBinding(Label.TextProperty, "GoalTextLength", stringFormat: "{0} characters");
        form.Add(goalLength);

        form.Add(new Label { Text = "Category" });

        var categoryPicker = new Picker { Title = "Choose a category" };
        categoryPicker.SetBinding(Picker.SelectedItemProperty, "Category");
        categoryPicker.Items.Add("Academic");
        categoryPicker.Items.Add("Health");
        categoryPicker.Items.Add("Social");
        categoryPicker.Items.Add("Creative");
        categoryPicker.Items.Add("Hobby");
        categoryPicker.Items.Add("Other");
        form.Add(categoryPicker);

        var progressHeader = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
            Margin = new Thickness(0, 4, 0, 0)
        };
        progressHeader.Add(new Label { Text = "Progress", VerticalOptions = LayoutOptions.Center }, 0);
        var progressPercent = new Label { FontSize = 13, TextColor = Colors.Gray, VerticalOptions = LayoutOptions.Center };
        progressPercent.SetBinding(Label.TextProperty, "ProgressPercent", stringFormat: "{0}%");
        progressHeader.Add(progressPercent, 1);
        form.Add(progressHeader);

        var progressSlider = new Slider { Minimum = 0, Maximum = 100 };
        progressSlider.SetBinding(Slider.ValueProperty, "ProgressPercent");
        form.Add(progressSlider);

        var progressBar = new ProgressBar { ProgressColor = accent, HeightRequest = 6 };
        progressBar.SetBinding(ProgressBar.ProgressProperty, "ProgressBarValue");
        form.Add(progressBar);

        var pinRow = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
            Margin = new Thickness(0, 4, 0, 0)
        };
        pinRow.Add(new Label { Text = "📌 Pin this goal to top", VerticalOptions = LayoutOptions.Center }, 0);
        var pinSwitch = new Switch();
        pinSwitch.SetBinding(Switch.IsToggledProperty, "IsPinned");
        pinRow.Add(pinSwitch, 1);
        form.Add(pinRow);

        form.Add(new Label { Text = "Measurable Outcome" });

        var outcomeEntry = new Entry { Placeholder = "How will you know it's achieved?" };
        outcomeEntry.SetBinding(Entry.TextProperty, "MeasurableOutcome");
        form.Add(outcomeEntry);

        var outcomeLength = new Label { FontSize = 11, TextColor = Colors.Gray, HorizontalOptions = LayoutOptions.End };
        outcomeLength.SetBinding(Label.TextProperty, "MeasurableOutcomeLength", stringFormat: "{0} characters");
        form.Add(outcomeLength);

        form.Add(new Label { Text = "Plan (Steps to Achieve)" });

        var stepsEditor = new Editor
        {
            HeightRequest = 100,
            AutoSize = EditorAutoSizeOption.TextChanges,
            Placeholder = "Enter each step on a new line — break your goal into small, achievable actions"
        };
        stepsEditor.SetBinding(Editor.TextProperty, "Steps");
        form.Add(stepsEditor);

        var notesHeader = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Auto) },
            Margin = new Thickness(0, 4, 0, 0)
        };
        notesHeader.Add(new Label { Text = "Progress Notes", VerticalOptions = LayoutOptions.Center }, 0);

        var notesCount = new Label
        {
            FontSize = 11,
            TextColor = accentSoft,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 4, 0)
        };
        notesCount.SetBinding(Label.TextProperty, "ProgressNotesCount", stringFormat: "{0} total");
        notesCount.SetBinding(VisualElement.IsVisibleProperty, "IsExisting");
        notesHeader.Add(notesCount, 1);

        var shareButton = new Button
        {
            Text = "📤 Share",
            BackgroundColor = Colors.Transparent,
            TextColor = accent,
            FontSize = 11,
            Padding = new Thickness(6, 2),
            CornerRadius = 8,
            BorderColor = chipBorder,
            BorderWidth = 1
        };
        shareButton.SetBinding(Button.CommandProperty, "ShareProgressCommand");
        shareButton.SetBinding(VisualElement.IsVisibleProperty, "IsExisting");
        notesHeader.Add(shareButton, 2);
        form.Add(notesHeader);

        var templateChips = new FlexLayout
        {
            Wrap = FlexWrap.Wrap,
            Direction = FlexDirection.Row,
            JustifyContent = FlexJustify.Start,
            AlignItems = FlexAlignItems.Start
        };
        templateChips.SetBinding(VisualElement.IsVisibleProperty, "IsExisting");

        Button CreateTemplateChip(string text, string parameter)
        {
            var chip = new Button
            {
                Text = text,
                CommandParameter = parameter,
                BackgroundColor = Colors.Transparent,
                TextColor = accent,
                FontSize = 12,
                Padding = new Thickness(8, 4),
                Margin = new Thickness(0, 0, 4, 4),
                BorderColor = chipBorder,
                BorderWidth = 1,
                CornerRadius = 16
            };
            chip.SetBinding(Button.CommandProperty, "SetNoteTemplateCommand");
            return chip;
        }

        templateChips.Add(CreateTemplateChip("🏆 Win", "A win today: "));
        templateChips.Add(CreateTemplateChip("⚡ Next step", "Next step: "));
        templateChips.Add(CreateTemplateChip("🚧 Obstacle", "Obstacle: "));
        templateChips.Add(CreateTemplateChip("🌱 Reflection", "Reflection: "));
        form.Add(templateChips);

        var nextStepEditor = new Editor { HeightRequest = 80, AutoSize = EditorAutoSizeOption.TextChanges };
        nextStepEditor.SetBinding(Editor.TextProperty, "NextStepItems");
        form.Add(nextStepEditor);

        var nextStepLength = new Label { FontSize = 11, TextColor = Colors.Gray, HorizontalOptions = LayoutOptions.End };
        nextStepLength.SetBinding(Label.TextProperty, "NextStepItemsLength", stringFormat: "{0} characters");
        form.Add(nextStepLength);

        var previousNotesLabel = new Label
        {
            Text = "Previous Notes",
            FontSize = 13,
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(0, 8, 0, 2)
        };
        previousNotesLabel.SetBinding(VisualElement.IsVisibleProperty, "HasProgressHistory");
        form.Add(previousNotesLabel);

        var progressHistory = new CollectionView
        {
            ItemTemplate = new DataTemplate(LoadProgressHistoryTemplate)
        };
        progressHistory.SetBinding(ItemsView.ItemsSourceProperty, "ProgressHistory");
        progressHistory.SetBinding(VisualElement.IsVisibleProperty, "HasProgressHistory");
        form.Add(progressHistory);

        var todosHeader = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
            Margin = new Thickness(0, 8, 0, 2)
        };
        todosHeader.SetBinding(VisualElement.IsVisibleProperty, "IsExisting");
        todosHeader.Add(new Label
        {
            Text = "📋  Related Todos",
            FontSize = 13,
            FontAttributes = FontAttributes.Bold,
            VerticalOptions = LayoutOptions.Center
        }, 0);

        var addTodoButton = new Button
        {
            Text = "+ Add",
            BackgroundColor = Colors.Transparent,
            TextColor = accent,
            FontSize = 11,
            Padding = new Thickness(6, 2),
            CornerRadius = 8,
            BorderColor = chipBorder,
            BorderWidth = 1
        };
        addTodoButton.SetBinding(Button.CommandProperty, "AddLinkedTodoCommand");
        todosHeader.Add(addTodoButton, 1);
        form.Add(todosHeader);

        var linkedTodos = new CollectionView
        {
            ItemTemplate = new DataTemplate(LoadLinkedTodoTemplate)
        };
        linkedTodos.SetBinding(ItemsView.ItemsSourceProperty, "LinkedTodos");
        linkedTodos.SetBinding(VisualElement.IsVisibleProperty, "HasLinkedTodos");
        form.Add(linkedTodos);

        var meetingRow = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
            Margin = new Thickness(0, 4, 0, 0)
        };
        meetingRow.Add(new Label { Text = "Next Meeting Date", VerticalOptions = LayoutOptions.Center }, 0);
        var meetingSwitch = new Switch();
        meetingSwitch.SetBinding(Switch.IsToggledProperty, "HasNextMeetingDate");
        meetingRow.Add(meetingSwitch, 1);
        form.Add(meetingRow);

        var meetingDate = new DatePicker();
        meetingDate.SetBinding(DatePicker.DateProperty, "NextMeetingDate");
        meetingDate.SetBinding(VisualElement.IsVisibleProperty, "HasNextMeetingDate");
        form.Add(meetingDate);

        var targetRow = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
            Margin = new Thickness(0, 4, 0, 0)
        };
        targetRow.Add(new Label { Text = "Target Completion Date", VerticalOptions = LayoutOptions.Center }, 0);
        var targetSwitch = new Switch();
        targetSwitch.SetBinding(Switch.IsToggledProperty, "HasExpirationDate");
        targetRow.Add(targetSwitch, 1);
        form.Add(targetRow);

        var targetDate = new DatePicker();
        targetDate.SetBinding(DatePicker.DateProperty, "ExpirationDate");
        targetDate.SetBinding(VisualElement.IsVisibleProperty, "HasExpirationDate");
        form.Add(targetDate);

        var completeButton = new Button
        {
            Text = "Mark as Complete",
            BackgroundColor = Colors.Green,
            TextColor = Colors.White,
            Margin = new Thickness(0, 8, 0, 0)
        };
        completeButton.SetBinding(Button.CommandProperty, "MarkCompleteCommand");
        completeButton.SetBinding(VisualElement.IsVisibleProperty, "IsExisting");
        var completedTrigger = new DataTrigger(typeof(Button))
        {
            Binding = new Binding("IsCompleted"),
            Value = true
        };
        completedTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
        completeButton.Triggers.Add(completedTrigger);
        form.Add(completeButton);

        var reopenButton = new Button
        {
            Text = "Reopen Goal",
            BackgroundColor = Colors.CornflowerBlue,
            TextColor = Colors.White,
            Margin = new Thickness(0, 4, 0, 0)
        };
        reopenButton.SetBinding(Button.CommandProperty, "ReopenCommand");
        reopenButton.SetBinding(VisualElement.IsVisibleProperty, "IsCompleted");
        form.Add(reopenButton);

        var deleteButton = new Button
        {
            Text = "Delete Goal",
            BackgroundColor = Colors.Red,
            TextColor = Colors.White,
            Margin = new Thickness(0, 4, 0, 0)
        };
        deleteButton.SetBinding(Button.CommandProperty, "DeleteCommand");
        deleteButton.SetBinding(VisualElement.IsVisibleProperty, "IsExisting");
        form.Add(deleteButton);

        var root = new Grid
        {
            RowDefinitions = { new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto) }
        };

        var scroll = new ScrollView { Content = form };
        root.Add(scroll, 0, 0);

        var saveButton = new Button
        {
            Text = "Save Goal",
            BackgroundColor = accent,
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold,
            Margin = new Thickness(16, 8),
            CornerRadius = 10
        };
        saveButton.SetBinding(Button.CommandProperty, "SaveCommand");
        root.Add(saveButton, 0, 1);

        Content = root;
    }

    /// <summary>
    /// Runs once for each visible history entry and binds to that item rather than to the page's
    /// view model.
    /// </summary>
    private View LoadProgressHistoryTemplate()
    {
        var date = new Label { FontSize = 11, TextColor = Colors.Gray };
        date.SetBinding(Label.TextProperty, "CreatedAt", stringFormat: "{0:MMM d, yyyy}");
        var text = new Label();
        text.SetBinding(Label.TextProperty, nameof(ProgressNote.Text));
        return new VerticalStackLayout { Padding = new Thickness(0, 4), Children = { date, text } };
    }

    private View LoadLinkedTodoTemplate()
    {
        var title = new Label();
        title.SetBinding(Label.TextProperty, nameof(TodoItem.Title));
        var done = new Label { Text = "✓", TextColor = Colors.Green };
        done.SetBinding(VisualElement.IsVisibleProperty, nameof(TodoItem.IsCompleted));
        var due = new Label { FontSize = 11, TextColor = Colors.Gray };
        due.SetBinding(Label.TextProperty, nameof(TodoItem.DueDate), stringFormat: "{0:MMM d, yyyy}");
        return new HorizontalStackLayout { Spacing = 8, Padding = new Thickness(0, 4), Children = { title, done, due } };
    }
}

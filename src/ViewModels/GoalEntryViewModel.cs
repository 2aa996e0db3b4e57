/*
 * Backs the page that creates, edits, completes and deletes one goal. ApplyQueryAttributes loads a
 * goal by the id in the navigation query and copies its fields into bindable properties. It then
 * reads that goal's progress notes and linked to-dos. With no id, a new unsaved goal is edited.
 * Save copies the properties back to the held Goal row, writes it, and adds any typed next-step
 * text as a new progress note. The number of notes picks a Bronze, Silver or Gold tier label.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LevelUp.Data;
using LevelUp.Models;
using LevelUp.Views;

namespace LevelUp.ViewModels;

public partial class GoalEntryViewModel : ObservableObject, IQueryAttributable
{
    private readonly LevelUpDatabase _database;
    private readonly IShare _share;
    /// <summary>
    /// The row being edited. A new goal keeps Id 0 until its first save inserts it, and its entered
    /// date is taken when the view model is made.
    /// </summary>
    private Goal _goal = new() { EnteredDate = DateTime.Now };

    [ObservableProperty, NotifyPropertyChangedFor(nameof(GoalTextLength))] private string _goalText;
    [ObservableProperty] private string _category;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ProgressBarValue))] private int _progressPercent;
    [ObservableProperty] private bool _isPinned;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(MeasurableOutcomeLength))] private string _measurableOutcome;
    [ObservableProperty] private string _steps;
    /// <summary>
    /// Text for a new progress note, not a field of Goal; Save stores it as a separate note.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(NextStepItemsLength))] private string _nextStepItems;
    /// <summary>
    /// Each Has switch decides whether its date is stored or null. The dates default to today, so
    /// the pickers always hold a value.
    /// </summary>
    [ObservableProperty] private bool _hasNextMeetingDate;
    [ObservableProperty] private DateTime _nextMeetingDate = DateTime.Today;
    [ObservableProperty] private bool _hasExpirationDate;
    [ObservableProperty] private DateTime _expirationDate = DateTime.Today;
    [ObservableProperty] private bool _isCompleted;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(EnteredDateDisplay))] private bool _isExisting;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasProgressHistory), nameof(ProgressNotesCount), nameof(TierLabel), nameof(NextTierLabel))]
    private List<ProgressNote> _progressHistory = [];

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasLinkedTodos))] private List<TodoItem> _linkedTodos = [];

    public GoalEntryViewModel(LevelUpDatabase database, IShare share)
    {
        _database = database;
        _share = share;
    }

    public int GoalTextLength => GoalText?.Length ?? 0;
    public int MeasurableOutcomeLength => MeasurableOutcome?.Length ?? 0;
    public int NextStepItemsLength => NextStepItems?.Length ?? 0;
    public double ProgressBarValue => ProgressPercent / 100.0;
    public string EnteredDateDisplay => IsExisting ? $"Started {_goal.EnteredDate:MMM d, yyyy}" : "";
    public bool HasProgressHistory => ProgressHistory.Count > 0;
    public int ProgressNotesCount => ProgressHistory.Count;
    public bool HasLinkedTodos => LinkedTodos.Count > 0;

    /// <summary>
    /// Tier by note count: 3 notes give Bronze, 7 give Silver and 12 give Gold, while no notes give
    /// no tier.
    /// </summary>
    public string TierLabel => ProgressNotesCount switch
    {
        0 => "",
        < 5 => "🥉 Bronze",
        < 10 => "🥈 Silver",
        _ => "🥇 Gold"
    };

    /// <summary>
    /// Counts toward the next tier. With 3 notes, 5 - 3 = 2 gives "2 more notes to Silver"; at 10
    /// or more there is nothing left to reach.
    /// </summary>
    public string NextTierLabel => ProgressNotesCount switch
    {
        < 1 => NotesTo(1, "Bronze"),
        < 5 => NotesTo(5, "Silver"),
        < 10 => NotesTo(10, "Gold"),
        _ => ""
    };

    private string NotesTo(int tier, string name)
    {
        var missing = tier - ProgressNotesCount;
        return $"{missing} more {(missing == 1 ? "note" : "notes")} to {name}";
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (!query.TryGetValue("id", out var id))
            return;
        // The query value is parsed from its string form, so the id works whether it arrives as a
        // string or as a number.
        _goal = _database.Get<Goal>(int.Parse(id.ToString()));
        GoalText = _goal.GoalText;
        Category = _goal.Category;
        ProgressPercent = _goal.ProgressPercent;
        IsPinned = _goal.IsPinned;
        MeasurableOutcome = _goal.MeasurableOutcome;
        Steps = _goal.Steps;
        HasNextMeetingDate = _goal.NextMeetingDate.HasValue;
        NextMeetingDate = _goal.NextMeetingDate ?? DateTime.Today;
        HasExpirationDate = _goal.ExpirationDate.HasValue;
        ExpirationDate = _goal.ExpirationDate ?? DateTime.Today;
        IsCompleted = _goal.IsCompleted;
        // Only a loaded goal shows the started date.
        IsExisting = true;
        LoadRelated();
    }

    private void LoadRelated()
    {
        // Reads every note and filters them in memory, then orders them newest first;
        // ShareProgress keeps this order.
        ProgressHistory = _database.GetAll<ProgressNote>().Where(n => n.GoalId == _goal.Id)
            .OrderByDescending(n => n.CreatedAt).ToList();
        // To-dos count as linked when their nullable GoalId equals this goal's Id.
        LinkedTodos = _database.GetAll<TodoItem>().Where(t => t.GoalId == _goal.Id).ToList();
    }

    [RelayCommand]
    private void SetNoteTemplate(string template) => NextStepItems = template;

    [RelayCommand]
    private Task ShareProgress()
    {
        // Each note becomes its own dated line. At 40% with one note, the text is the goal, then
        // "Progress: 40%", then that note's line.
        var notes = ProgressHistory.Select(n => $"\n{n.CreatedAt:MMM d, yyyy}: {n.Text}");
        var text = $"{GoalText}\nProgress: {ProgressPercent}%{string.Concat(notes)}";
        return _share.RequestAsync(new ShareTextRequest { Title = GoalText, Text = text });
    }

    [RelayCommand]
    private Task AddLinkedTodo() => Shell.Current.GoToAsync($"{nameof(TodoEntryPage)}?goalId={_goal.Id}");

    [RelayCommand]
    private void MarkComplete() => SetCompleted(true);

    [RelayCommand]
    private void Reopen() => SetCompleted(false);

    /// <summary>
    /// Writes the held row at once with only the completion flag changed; the other edited
    /// properties are stored only by Save.
    /// </summary>
    private void SetCompleted(bool completed)
    {
        IsCompleted = _goal.IsCompleted = completed;
        _database.Save(_goal);
    }

    [RelayCommand]
    private async Task Save()
    {
        // A goal needs text; when the text is blank nothing is stored and the page stays open.
        if (string.IsNullOrWhiteSpace(GoalText))
            return;
        _goal.GoalText = GoalText;
        _goal.Category = Category;
        _goal.ProgressPercent = ProgressPercent;
        _goal.IsPinned = IsPinned;
        _goal.MeasurableOutcome = MeasurableOutcome;
        _goal.Steps = Steps;
        _goal.NextMeetingDate = HasNextMeetingDate ? NextMeetingDate : null;
        _goal.ExpirationDate = HasExpirationDate ? ExpirationDate : null;
        _database.Save(_goal);
        // The goal is saved first, so a new goal already has its Id and the note links to it.
        if (!string.IsNullOrWhiteSpace(NextStepItems))
            _database.Save(new ProgressNote { GoalId = _goal.Id, Text = NextStepItems, CreatedAt = DateTime.Now });
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    private async Task Delete()
    {
        // Deletes the notes as loaded, then the goal itself. Linked to-dos are not deleted and
        // keep their GoalId.
        foreach (var note in ProgressHistory)
            _database.Delete(note);
        _database.Delete(_goal);
        await Shell.Current.GoToAsync("..");
    }
}

/*
 * Backs the page that creates or edits one to-do. The goals it can link to are read once, when the
 * view model is made. ApplyQueryAttributes may preselect a goal by goalId. With an id, it loads
 * the to-do, and that to-do's own GoalId then decides the linked goal. Save needs a title and
 * stores the goal link and an optional due date.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LevelUp.Data;
using LevelUp.Models;

namespace LevelUp.ViewModels;

public partial class TodoEntryViewModel : ObservableObject, IQueryAttributable
{
    private readonly LevelUpDatabase _database;
    private TodoItem _todo = new();

    [ObservableProperty, NotifyPropertyChangedFor(nameof(TitleLength))] private string _title;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(NotesLength))] private string _notes;
    [ObservableProperty] private Goal _linkedGoal;
    [ObservableProperty] private bool _hasDueDate;
    [ObservableProperty] private DateTime _dueDate = DateTime.Today;
    [ObservableProperty] private bool _isCompleted;
    [ObservableProperty] private bool _isExisting;

    public TodoEntryViewModel(LevelUpDatabase database)
    {
        _database = database;
        // Read once, so goals added after this view model is made are not offered.
        AvailableGoals = database.GetAll<Goal>();
    }

    public List<Goal> AvailableGoals { get; }
    public int TitleLength => Title?.Length ?? 0;
    public int NotesLength => Notes?.Length ?? 0;

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // A goalId that matches no goal in the list leaves no goal linked.
        if (query.TryGetValue("goalId", out var goalId))
            LinkedGoal = AvailableGoals.FirstOrDefault(g => g.Id == int.Parse(goalId.ToString()));
        if (!query.TryGetValue("id", out var id))
            return;
        _todo = _database.Get<TodoItem>(int.Parse(id.ToString()));
        Title = _todo.Title;
        Notes = _todo.Notes;
        // For a loaded to-do, its own link replaces any goalId passed in; a null GoalId gives no
        // goal.
        LinkedGoal = AvailableGoals.FirstOrDefault(g => g.Id == _todo.GoalId);
        HasDueDate = _todo.DueDate.HasValue;
        DueDate = _todo.DueDate ?? DateTime.Today;
        IsCompleted = _todo.IsCompleted;
        IsExisting = true;
    }

    // The coming Sunday; on a Sunday, that day itself.
    public static DateTime EndOfWeek(DateTime day) => day.Date.AddDays((7 - (int)day.DayOfWeek) % 7);

    [RelayCommand]
    private void SetDueToday() => SetDue(DateTime.Today);

    [RelayCommand]
    private void SetDueTomorrow() => SetDue(DateTime.Today.AddDays(1));

    /// <summary>
    /// EndOfWeek adds (7 - day) % 7 days, with Sunday as 0. A Wednesday (3) moves 4 days ahead, and
    /// a Sunday stays put.
    /// </summary>
    [RelayCommand]
    private void SetDueThisWeek() => SetDue(EndOfWeek(DateTime.Today));

    private void SetDue(DateTime day)
    {
        // A quick date also turns the due-date switch on, so Save keeps the date.
        DueDate = day;
        HasDueDate = true;
    }

    [RelayCommand]
    private void MarkDone() => SetCompleted(true);

    [RelayCommand]
    private void Restore() => SetCompleted(false);

    /// <summary>
    /// Writes the held row at once with only the completion flag changed; the other edited
    /// properties are stored only by Save.
    /// </summary>
    private void SetCompleted(bool completed)
    {
        IsCompleted = _todo.IsCompleted = completed;
        _database.Save(_todo);
    }

    [RelayCommand]
    private async Task Save()
    {
        if (string.IsNullOrWhiteSpace(Title))
            return;
        _todo.Title = Title;
        _todo.Notes = Notes;
        // With no goal selected, the link is stored as null.
        _todo.GoalId = LinkedGoal?.Id;
        _todo.DueDate = HasDueDate ? DueDate : null;
        _database.Save(_todo);
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    private async Task Delete()
    {
        _database.Delete(_todo);
        await Shell.Current.GoToAsync("..");
    }
}

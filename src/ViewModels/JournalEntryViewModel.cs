/*
 * Backs the page that writes or edits one journal entry. With an id in the navigation query,
 * ApplyQueryAttributes loads that entry and copies it into bindable properties; otherwise a new
 * entry is edited. The Set and Toggle commands fill fields from preset values. Save needs notes,
 * copies the properties back, stores the row and returns to the previous page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LevelUp.Data;
using LevelUp.Models;

namespace LevelUp.ViewModels;

public partial class JournalEntryViewModel : ObservableObject, IQueryAttributable
{
    private readonly LevelUpDatabase _database;
    /// <summary>
    /// A new entry keeps Id 0 until Save inserts it.
    /// </summary>
    private JournalEntry _entry = new();

    [ObservableProperty] private DateTime _enteredDate = DateTime.Today;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(NotesWordCount))] private string _notes;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ActivityLength))] private string _activity;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(MoodLength))] private string _mood;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(EmotionReasonLength))] private string _emotionReason;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(TagsLength))] private string _tags;
    [ObservableProperty] private bool _isExisting;

    public JournalEntryViewModel(LevelUpDatabase database) => _database = database;

    /// <summary>
    /// A null separator array splits on any whitespace, so "a  b\nc" counts 3 words and empty or
    /// null notes count 0.
    /// </summary>
    public int NotesWordCount => (Notes ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
    public int ActivityLength => Activity?.Length ?? 0;
    public int MoodLength => Mood?.Length ?? 0;
    public int EmotionReasonLength => EmotionReason?.Length ?? 0;
    public int TagsLength => Tags?.Length ?? 0;

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (!query.TryGetValue("id", out var id))
            return;
        _entry = _database.Get<JournalEntry>(int.Parse(id.ToString()));
        EnteredDate = _entry.EnteredDate;
        Notes = _entry.Notes;
        Activity = _entry.Activity;
        Mood = _entry.Mood;
        EmotionReason = _entry.EmotionReason;
        Tags = _entry.Tags;
        IsExisting = true;
    }

    [RelayCommand]
    private void SetActivity(string activity) => Activity = activity;

    [RelayCommand]
    private void SetMood(string mood) => Mood = mood;

    [RelayCommand]
    private void ToggleTag(string tag)
    {
        // Removes the tag if it is present, otherwise appends it, then rejoins with ", ". For
        // "work, gym", toggling "gym" gives "work" and toggling "rest" gives "work, gym, rest".
        // Matching is exact and case-sensitive.
        var tags = (Tags ?? "").Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).ToList();
        if (!tags.Remove(tag))
            tags.Add(tag);
        Tags = string.Join(", ", tags);
    }

    [RelayCommand]
    private async Task Save()
    {
        // Blank notes block saving and keep the page open.
        if (string.IsNullOrWhiteSpace(Notes))
            return;
        _entry.EnteredDate = EnteredDate;
        _entry.Notes = Notes;
        _entry.Activity = Activity;
        _entry.Mood = Mood;
        _entry.EmotionReason = EmotionReason;
        _entry.Tags = Tags;
        _database.Save(_entry);
        await Shell.Current.GoToAsync("..");
    }

    [RelayCommand]
    private async Task Delete()
    {
        _database.Delete(_entry);
        await Shell.Current.GoToAsync("..");
    }
}

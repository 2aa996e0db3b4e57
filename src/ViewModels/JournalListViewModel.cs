/*
 * Lists journal entries newest first. It opens a chosen entry or a new one on the entry page, and
 * deletes entries straight from the list.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LevelUp.Data;
using LevelUp.Models;
using LevelUp.Views;

namespace LevelUp.ViewModels;

public partial class JournalListViewModel : ObservableObject
{
    private readonly LevelUpDatabase _database;

    [ObservableProperty] private List<JournalEntry> _entries = [];

    public JournalListViewModel(LevelUpDatabase database) => _database = database;

    [RelayCommand]
    private void Load() => Entries = _database.GetAll<JournalEntry>().OrderByDescending(e => e.EnteredDate).ToList();

    [RelayCommand]
    private Task Open(JournalEntry entry) => Shell.Current.GoToAsync($"{nameof(JournalEntryPage)}?id={entry.Id}");

    [RelayCommand]
    private void Delete(JournalEntry entry)
    {
        _database.Delete(entry);
        // Reloads after deleting so the bound list no longer shows the removed entry.
        Load();
    }

    [RelayCommand]
    private Task Add() => Shell.Current.GoToAsync(nameof(JournalEntryPage));
}

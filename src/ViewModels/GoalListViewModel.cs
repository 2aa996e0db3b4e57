/*
 * Lists goals with pinned ones first and newest first within each group, and opens the goal entry
 * page for a chosen goal or a new one.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LevelUp.Data;
using LevelUp.Models;
using LevelUp.Views;

namespace LevelUp.ViewModels;

public partial class GoalListViewModel : ObservableObject
{
    private readonly LevelUpDatabase _database;

    [ObservableProperty] private List<Goal> _goals = [];

    public GoalListViewModel(LevelUpDatabase database) => _database = database;

    [RelayCommand]
    private void Load() => Goals = _database.GetAll<Goal>()
        .OrderByDescending(g => g.IsPinned).ThenByDescending(g => g.EnteredDate).ToList();

    [RelayCommand]
    private Task Open(Goal goal) => Shell.Current.GoToAsync($"{nameof(GoalEntryPage)}?id={goal.Id}");

    [RelayCommand]
    private Task Add() => Shell.Current.GoToAsync(nameof(GoalEntryPage));
}

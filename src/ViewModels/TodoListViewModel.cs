/*
 * Lists to-dos with open ones first. Within each group they are ordered by due date, and those
 * with no due date sort last as DateTime.MaxValue. Tapping opens the to-do entry page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LevelUp.Data;
using LevelUp.Models;
using LevelUp.Views;

namespace LevelUp.ViewModels;

public partial class TodoListViewModel : ObservableObject
{
    private readonly LevelUpDatabase _database;

    [ObservableProperty] private List<TodoItem> _todos = [];

    public TodoListViewModel(LevelUpDatabase database) => _database = database;

    [RelayCommand]
    private void Load() => Todos = _database.GetAll<TodoItem>()
        .OrderBy(t => t.IsCompleted).ThenBy(t => t.DueDate ?? DateTime.MaxValue).ToList();

    [RelayCommand]
    private Task Open(TodoItem todo) => Shell.Current.GoToAsync($"{nameof(TodoEntryPage)}?id={todo.Id}");

    [RelayCommand]
    private Task Add() => Shell.Current.GoToAsync(nameof(TodoEntryPage));
}

/*
 * Builds the MAUI app and its service container. The database and share service are single shared
 * instances. Each page and view model pair is transient, so every resolve builds a new pair.
 */
using LevelUp.Data;
using LevelUp.ViewModels;
using LevelUp.Views;

namespace LevelUp;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();

        // FileSystem.AppDataDirectory throws off a device, so the data lives in the user's data folder.
        var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        // The database opens its file and creates its tables here, when the app is built and
        // before any page is resolved.
        builder.Services.AddSingleton(new LevelUpDatabase(Path.Combine(folder, "levelup.db3")));
        builder.Services.AddSingleton(Share.Default);

        // Transient, so opening an entry page again gives a new view model; a record loaded
        // earlier does not carry over.
        builder.Services.AddTransient<SetupPage>().AddTransient<SetupViewModel>();
        builder.Services.AddTransient<JournalListPage>().AddTransient<JournalListViewModel>();
        builder.Services.AddTransient<JournalEntryPage>().AddTransient<JournalEntryViewModel>();
        builder.Services.AddTransient<GoalListPage>().AddTransient<GoalListViewModel>();
        builder.Services.AddTransient<GoalEntryPage>().AddTransient<GoalEntryViewModel>();
        builder.Services.AddTransient<TodoListPage>().AddTransient<TodoListViewModel>();
        builder.Services.AddTransient<TodoEntryPage>().AddTransient<TodoEntryViewModel>();

        return builder.Build();
    }
}

using LevelUp.Data;
using LevelUp.Models;

namespace LevelUp;

public partial class App : Application
{
    private readonly LevelUpDatabase _database;

    public App(LevelUpDatabase database)
    {
        InitializeComponent();
        _database = database;
    }

    protected override Window CreateWindow(IActivationState activationState) => new(new AppShell());

    // The shell opens on setup; a stored profile means setup is done.
    protected override async void OnStart()
    {
        if (_database.GetAll<UserProfile>().Count > 0)
            await Shell.Current.GoToAsync("//main");
    }
}

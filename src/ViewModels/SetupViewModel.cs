/*
 * Creates the user profile on first run. It checks the name, the password length and the
 * confirmation, then stores the trimmed name and a SHA-256 hash of the password and moves to the
 * main route.
 */
using System.Security.Cryptography;
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LevelUp.Data;
using LevelUp.Models;

namespace LevelUp.ViewModels;

public partial class SetupViewModel : ObservableObject
{
    private readonly LevelUpDatabase _database;

    [ObservableProperty] private string _nickName;
    [ObservableProperty] private string _pin;
    [ObservableProperty] private string _confirmPin;
    [ObservableProperty] private string _errorMessage;

    public SetupViewModel(LevelUpDatabase database) => _database = database;

    [RelayCommand]
    private async Task CreateAccount()
    {
        // Only the first failed check sets a message, so a blank name is reported before a short
        // or mismatched password.
        if (string.IsNullOrWhiteSpace(NickName))
            ErrorMessage = "Please enter your name.";
        else if ((Pin ?? "").Length < 4)
            ErrorMessage = "Password must be at least 4 characters.";
        else if (Pin != ConfirmPin)
            ErrorMessage = "Passwords do not match.";
        else
        {
            // Upper-case hex of the hash of the password's UTF-8 bytes, always 64 characters.
            var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Pin)));
            _database.Save(new UserProfile { NickName = NickName.Trim(), PinHash = hash });
            // Clears any earlier error before leaving the page.
            ErrorMessage = "";
            await Shell.Current.GoToAsync("//main");
        }
    }
}

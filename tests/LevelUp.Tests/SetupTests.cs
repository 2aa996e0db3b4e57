/*
 * The setup tests check that sign-up stores one profile with the nickname and the password hash
 * and opens the journal, including after a restart from the same folder. Each invalid input
 * instead keeps the welcome screen, shows its rule and stores nothing.
 */
using System.Security.Cryptography;
using System.Text;
using LevelUp.Models;

namespace LevelUp.Tests;

public class SetupTests
{
    [Fact]
    public void CreatingAnAccountStoresTheProfileAndOpensTheJournal()
    {
        var device = Device.SignedUp();

        Assert.StartsWith("== Journal ==", device.Screen);
        var profile = Assert.Single(device.Database.GetAll<UserProfile>());
        Assert.Equal("Alice", profile.NickName);
        // The stored hash is the uppercase hex of SHA-256 over the UTF-8 password bytes.
        Assert.Equal(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("abcd"))), profile.PinHash);
        // Starting again on the same folder reuses the stored profile and goes straight to the
        // journal.
        Assert.StartsWith("== Journal ==", Device.Start(device.Folder).Screen);
    }

    [Theory]
    [InlineData(" ", "abcd", "abcd", "Please enter your name.")]
    [InlineData("Alice", "abc", "abc", "Password must be at least 4 characters.")]
    [InlineData("Alice", "abcd", "abce", "Passwords do not match.")]
    public void InvalidInputShowsTheRuleAndStoresNothing(string name, string password, string confirmation, string error)
    {
        var device = Device.Start().Type("Your name", name).Type("Password", password).Type("Confirm", confirmation).Tap("Get Started");

        Assert.StartsWith("== Welcome ==", device.Screen);
        Assert.Contains(error, device.Screen);
        Assert.Empty(device.Database.GetAll<UserProfile>());
    }
}

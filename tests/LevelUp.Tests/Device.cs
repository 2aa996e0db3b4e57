using System.Text.RegularExpressions;
using LevelUp.Data;
using LevelUp.Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LevelUp.Tests;

// Starts the app as the host does, on its own data folder, and acts on the screen by what it shows.
public class Device
{
    private readonly Phone _phone;

    private Device(string folder)
    {
        Folder = folder;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        _phone = Phone.Start();
        Screen = _phone.Screen();
    }

    public string Folder { get; }
    public string Screen { get; private set; }
    public LevelUpDatabase Database => new(Path.Combine(Folder, "levelup.db3"));

    public static Device Start(string folder = null) => new(folder ?? Directory.CreateTempSubdirectory().FullName);

    public static Device SignedUp() =>
        Start().Type("Your name", "Alice").Type("Password", "abcd").Type("Confirm", "abcd").Tap("Get Started");

    public Device Do(string command)
    {
        _phone.Run(command);
        Screen = _phone.Screen();
        return this;
    }

    public Device Tap(string text) => Do(Number(text));

    public Device Type(string text, string value) => Do($"{Number(text)} {value}");

    public Device Swipe(string text) => Do($"swipe {Number(text)}");

    // The first numbered line from the first line that holds the text: a field's label finds its field.
    private string Number(string text)
    {
        var lines = Screen.Split('\n');
        return lines.Skip(Array.FindIndex(lines, line => line.Contains(text)))
            .Select(line => Regex.Match(line, @"^(\d+)\. ").Groups[1].Value).First(number => number != "");
    }
}

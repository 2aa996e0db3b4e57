/*
 * The journal tests cover creating an entry with mood and activity chips and toggled tags, listing
 * entries newest first, editing one in place, deleting by swipe or button, and refusing to save an
 * entry without notes. The last test calls the date converter directly to show how entry dates are
 * labelled.
 */
using System.Globalization;
using LevelUp.Converters;
using LevelUp.Models;

namespace LevelUp.Tests;

public class JournalTests
{
    [Fact]
    public void AnEntryKeepsItsChipsAndTagsAndCanBeEdited()
    {
        // Tapping family a second time turns it off, so the saved tags are school and goals.
        var device = Device.SignedUp().Tap("(Add)").Type("Notes", "Read a great   book")
            .Tap("Happy").Tap("Reading").Tap("school").Tap("family").Tap("goals").Tap("family").Tap("(Save)");

        Assert.Contains("row: Read a great   book · Happy · Reading · Today", device.Screen);
        device.Tap("row:");
        // The repeated spaces do not create extra words, so four words are counted.
        Assert.Contains("4 words", device.Screen);
        Assert.Contains("> school, goals\n13 characters", device.Screen);

        // Saving after an edit updates the existing entry, so the store still holds exactly one.
        device.Type("Notes", "Finished the book").Tap("(Save)");
        Assert.Contains("row: Finished the book · Happy · Reading · Today", device.Screen);
        Assert.Single(device.Database.GetAll<JournalEntry>());
    }

    [Fact]
    public void TheListShowsNewestFirstAndEntriesCanBeDeleted()
    {
        // The date field takes the year-month-day form.
        var yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        var device = Device.SignedUp()
            .Tap("(Add)").Type("Entry Date", yesterday).Type("Notes", "older").Tap("(Save)")
            .Tap("(Add)").Type("Notes", "newer").Tap("(Save)");
        Assert.Contains("2. row: newer · Today\n3. row: older · Yesterday", device.Screen);

        // A swipe deletes the row without opening the entry.
        device.Swipe("row: newer");
        Assert.DoesNotContain("newer", device.Screen);
        device.Tap("row: older").Tap("Delete Entry");
        Assert.Contains("No entries yet", device.Screen);
        Assert.Empty(device.Database.GetAll<JournalEntry>());
    }

    [Fact]
    public void AnEntryWithoutNotesIsNotStored()
    {
        var device = Device.SignedUp().Tap("(Add)").Tap("Happy").Tap("(Save)");

        Assert.StartsWith("== Journal Entry ==", device.Screen);
        Assert.Empty(device.Database.GetAll<JournalEntry>());
    }

    [Fact]
    public void OlderDatesShowAsTheDate()
    {
        var converter = new EntryDateConverter();
        string Show(DateTime date) => (string)converter.Convert(date, typeof(string), null, CultureInfo.InvariantCulture);

        // One minute before today's midnight counts as Yesterday, so labels follow calendar days
        // rather than the last 24 hours.
        Assert.Equal("Yesterday", Show(DateTime.Today.AddMinutes(-1)));
        // Dates before yesterday show as the abbreviated month, the day and the year.
        Assert.Equal("Mar 5, 2024", Show(new DateTime(2024, 3, 5, 8, 0, 0)));
    }
}

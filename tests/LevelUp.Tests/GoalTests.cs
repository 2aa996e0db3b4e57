/*
 * These tests drive a simulated app through Device: taps, typing and tab commands change the
 * device, `Screen` holds the rendered text, and `Database` exposes the stored records, so each
 * step is checked against both. Most steps return the same device, which lets a scenario continue
 * after an assertion. The last test skips the device and checks tier labels on a view model
 * directly.
 */
using LevelUp.Models;
using LevelUp.ViewModels;

namespace LevelUp.Tests;

public class GoalTests
{
    /// <summary>
    /// The format matches how goal screens and shared text print dates, so this value can be
    /// spliced into expected strings.
    /// </summary>
    private static readonly string Today = DateTime.Today.ToString("MMM d, yyyy");

    private static Device AddGoal(Device device, string text) =>
        device.Tap("(Add)").Type("== Goal ==", text).Tap("Save Goal");

    [Fact]
    public void PinnedGoalsListFirstWithTheirProgress()
    {
        // Saving with no title leaves the goal editor open instead of returning to the list.
        var device = Device.SignedUp().Do("tab Goals").Tap("(Add)").Tap("Save Goal");
        Assert.StartsWith("== Goal ==", device.Screen);

        device.Type("== Goal ==", "Run a 5k").Type("Category", "Health").Type("Progress", "40").Tap("Pin this goal")
            .Tap("Target Completion Date").Type("date ", "2027-03-01").Tap("Save Goal");
        AddGoal(device, "Stretch");

        // The pinned goal comes before the later, unpinned one, and the typed progress shows as
        // 40%; row numbers start at 2 because the first screen line is not a row.
        Assert.Contains("2. row: Run a 5k · Health · 40%\n3. row: Stretch", device.Screen);
        var goal = device.Database.GetAll<Goal>().First(g => g.IsPinned);
        // The meeting date was never set, so it stays null, while the target date typed above is
        // stored as the expiration date.
        Assert.Equal((null, new DateTime(2027, 3, 1)), (goal.NextMeetingDate, goal.ExpirationDate));
    }

    [Fact]
    public void AGoalCollectsNotesSharesLinksTodosAndCompletes()
    {
        var device = AddGoal(Device.SignedUp().Do("tab Goals"), "Run a 5k").Tap("row: Run a 5k");
        Assert.Contains($"Started {Today}", device.Screen);

        device.Tap("Win").Type("A win today", "A win today: ran 2k").Tap("Save Goal").Tap("row: Run a 5k");
        Assert.Contains($"row: {Today} · A win today: ran 2k", device.Screen);
        // A single note gives a count of one and reaches Bronze, matching the thresholds in the
        // tier test below.
        Assert.Contains("1 total", device.Screen);
        Assert.Contains("🥉 Bronze", device.Screen);

        // Share writes to the console, so redirecting Console.Out captures the text to compare.
        var shared = new StringWriter();
        Console.SetOut(shared);
        device.Tap("Share");
        // Progress shows as 0% because none was typed for this goal.
        Assert.Contains($"Run a 5k\nProgress: 0%\n{Today}: A win today: ran 2k", shared.ToString());

        device.Tap("+ Add");
        Assert.Contains("Choose a goal...: Run a 5k -> Run a 5k", device.Screen);
        device.Type("Title", "Buy shoes").Tap("(Save)");
        Assert.Contains("row: Buy shoes", device.Screen);

        device.Tap("Mark as Complete");
        Assert.Contains("[Reopen Goal]", device.Screen);
        Assert.DoesNotContain("Mark as Complete", device.Screen);
        Assert.True(device.Database.GetAll<Goal>().Single().IsCompleted);
        device.Tap("Reopen Goal");
        Assert.Contains("[Mark as Complete]", device.Screen);

        device.Tap("Delete Goal");
        Assert.Contains("No goals yet", device.Screen);
        // Deleting the goal also removes its progress notes.
        Assert.Empty(device.Database.GetAll<ProgressNote>());
    }

    [Fact]
    public void TiersFollowTheNumberOfNotes()
    {
        // Null arguments are enough here because the labels depend only on the note count.
        var goal = new GoalEntryViewModel(null, null);
        // Bronze starts at 1 note, Silver at 5 and Gold at 10; for example, 4 notes leaves 5 - 4 =
        // 1 to Silver, and Gold has no next label.
        foreach (var (notes, tier, next) in new[]
        {
            (0, "", "1 more note to Bronze"), (1, "🥉 Bronze", "4 more notes to Silver"),
            (4, "🥉 Bronze", "1 more note to Silver"), (5, "🥈 Silver", "5 more notes to Gold"), (10, "🥇 Gold", "")
        })
        {
            // The same note instance is repeated because only the count matters.
            goal.ProgressHistory = Enumerable.Repeat(new ProgressNote(), notes).ToList();
            Assert.Equal((tier, next), (goal.TierLabel, goal.NextTierLabel));
        }
    }
}

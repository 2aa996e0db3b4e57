using LevelUp.Models;
using LevelUp.ViewModels;

namespace LevelUp.Tests;

public class TodoTests
{
    [Fact]
    public void TodosListOpenByDueDateAndCanBeDoneRestoredAndDeleted()
    {
        // Saving with an empty title keeps the editor open.
        var device = Device.SignedUp().Do("tab Todos").Tap("(Add)").Tap("(Save)");
        Assert.StartsWith("== Todo ==", device.Screen);

        device.Type("Title", "Someday").Tap("(Save)").Tap("(Add)").Type("Title", "Buy shoes").Tap("Tomorrow").Tap("(Save)");
        var tomorrow = DateTime.Today.AddDays(1).ToString("MMM d, yyyy");
        Assert.Contains($"2. row: Buy shoes · {tomorrow}\n3. row: Someday", device.Screen);
        Assert.Null(device.Database.GetAll<TodoItem>().Single(t => t.Title == "Someday").DueDate);

        device.Tap("row: Buy shoes").Tap("Mark as Done");
        Assert.Contains("[Restore Task]", device.Screen);
        device.Do("back");
        Assert.Contains($"3. row: Buy shoes · {tomorrow} · ✓", device.Screen);

        device.Tap("row: Buy shoes").Tap("Restore Task");
        Assert.Contains("[Mark as Done]", device.Screen);
        device.Tap("Delete Task");
        Assert.DoesNotContain("Buy shoes", device.Screen);
    }

    [Fact]
    public void ThisWeekIsTheComingSunday()
    {
        var sunday = new DateTime(2026, 12, 13);

        // A time on the Sunday maps to that same date, while the Wednesday after it maps to the
        // next Sunday, seven days on.
        Assert.Equal(sunday, TodoEntryViewModel.EndOfWeek(sunday.AddHours(9)));
        Assert.Equal(sunday.AddDays(7), TodoEntryViewModel.EndOfWeek(sunday.AddDays(3)));
    }
}

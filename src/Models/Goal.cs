using SQLite;

namespace LevelUp.Models;

public class Goal
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string GoalText { get; set; }
    public string Category { get; set; }
    public int ProgressPercent { get; set; }
    public bool IsPinned { get; set; }
    public string MeasurableOutcome { get; set; }
    public string Steps { get; set; }
    /// <summary>
    /// Null when no date is set; the entry view model turns null into an off switch and a date of
    /// today.
    /// </summary>
    public DateTime? NextMeetingDate { get; set; }
    public DateTime? ExpirationDate { get; set; }
    public DateTime EnteredDate { get; set; }
    public bool IsCompleted { get; set; }
}

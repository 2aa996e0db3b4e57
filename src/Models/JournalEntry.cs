/*
 * SQLite row for one journal entry; Tags holds a comma-separated list that the entry view model
 * edits.
 */
using SQLite;

namespace LevelUp.Models;

public class JournalEntry
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public DateTime EnteredDate { get; set; }
    public string Notes { get; set; }
    public string Activity { get; set; }
    public string Mood { get; set; }
    public string EmotionReason { get; set; }
    public string Tags { get; set; }

    /// <summary>
    /// Falls back to a placeholder when Notes is null, empty or whitespace, so the bound text is
    /// never blank.
    /// </summary>
    public string DisplayText => string.IsNullOrWhiteSpace(Notes) ? "(no notes)" : Notes;
}

/*
 * SQLite row for a dated note on one goal, linked by GoalId.
 */
using SQLite;

namespace LevelUp.Models;

public class ProgressNote
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int GoalId { get; set; }
    public string Text { get; set; }
    public DateTime CreatedAt { get; set; }
}

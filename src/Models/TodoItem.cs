/*
 * SQLite row for a to-do; GoalId and DueDate are null when it has no goal or no due date.
 */
using SQLite;

namespace LevelUp.Models;

public class TodoItem
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string Title { get; set; }
    public string Notes { get; set; }
    public int? GoalId { get; set; }
    public DateTime? DueDate { get; set; }
    public bool IsCompleted { get; set; }
}

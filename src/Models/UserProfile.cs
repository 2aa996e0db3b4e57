using SQLite;

namespace LevelUp.Models;

public class UserProfile
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string NickName { get; set; }
    // SHA-256 hex of the password; the password itself is never stored.
    public string PinHash { get; set; }
}

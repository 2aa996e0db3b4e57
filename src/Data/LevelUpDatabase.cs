using LevelUp.Models;
using SQLite;

namespace LevelUp.Data;

public class LevelUpDatabase
{
    private readonly SQLiteConnection _connection;

    public LevelUpDatabase(string path)
    {
        _connection = new SQLiteConnection(path);
        _connection.CreateTables<UserProfile, JournalEntry, Goal, ProgressNote, TodoItem>();
    }

    public List<T> GetAll<T>() where T : new() => _connection.Table<T>().ToList();

    public T Get<T>(int id) where T : new() => _connection.Find<T>(id);

    // An item with Id 0 matches no row, so it is inserted and gets its Id.
    public void Save(object item)
    {
        if (_connection.Update(item) == 0)
            _connection.Insert(item);
    }

    public void Delete(object item) => _connection.Delete(item);
}

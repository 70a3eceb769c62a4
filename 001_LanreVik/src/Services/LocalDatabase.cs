using LanreVik.Models;
using SQLite;

namespace LanreVik.Services;

/// <summary>
/// The app's own SQLite database in the app data folder, opened on first use. Settings are kept
/// as text, one row per key.
/// </summary>
public class LocalDatabase
{
    public const string FileName = "LanreVik.db3";

    private readonly Lazy<Task<SQLiteAsyncConnection>> connection;

    public LocalDatabase()
    {
        connection = new Lazy<Task<SQLiteAsyncConnection>>(async () =>
        {
            var database = new SQLiteAsyncConnection(Path.Combine(FileSystem.AppDataDirectory, FileName));
            await database.CreateTableAsync<AppSetting>();
            return database;
        });
    }

    /// <summary>
    /// The stored value, or defaultValue when the key was never set.
    /// </summary>
    public async Task<string> GetSettingValue(string key, string defaultValue)
    {
        var database = await connection.Value;
        var setting = await database.FindAsync<AppSetting>(key);
        return setting?.Value ?? defaultValue;
    }

    /// <summary>
    /// Stores the value, replacing any earlier value of the key.
    /// </summary>
    public async Task SetSettingValue(string key, string value)
    {
        var database = await connection.Value;
        await database.InsertOrReplaceAsync(new AppSetting { Key = key, Value = value });
    }
}

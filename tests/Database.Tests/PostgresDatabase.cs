/*
 * Gives each test class its own PostgreSQL database. The constructor connects to the server named
 * by LANREVIK_PG, or a local default, and creates a uniquely named database. It then builds an
 * OrmLite connection factory for that database, and Dispose drops it.
 */
using LanreVik.Db;
using Npgsql;
using ServiceStack.OrmLite;

namespace Database.Tests;

/// <summary>
/// A fresh database per test class on the server LANREVIK_PG names; dropped afterwards.
/// </summary>
public class PostgresDatabase : IDisposable
{
    private readonly string serverConnectionString = Environment.GetEnvironmentVariable("LANREVIK_PG")
        ?? "Host=127.0.0.1;Port=5432;Username=lanrevik;Password=lanrevik;Database=lanrevik";

    private readonly string name = "lanrevik_test_" + Guid.NewGuid().ToString("N");

    public PostgresDatabase()
    {
        Run($"CREATE DATABASE {name}");
        // The factory keeps the server's host and credentials but swaps in the new database name.
        Factory = new DbConnectionFactory(new NpgsqlConnectionStringBuilder(serverConnectionString) { Database = name }.ConnectionString, PostgreSqlDialect.Provider);
    }

    public DbConnectionFactory Factory { get; }

    private void Run(string sql)
    {
        using var connection = new NpgsqlConnection(serverConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    public void Dispose()
    {
        using (var connection = new NpgsqlConnection(Factory.ConnectionString))
        {
            // Clearing the pool closes the factory's idle pooled connections. WITH (FORCE) then
            // ends any session still attached, so the drop is not blocked.
            NpgsqlConnection.ClearPool(connection);
        }

        Run($"DROP DATABASE IF EXISTS {name} WITH (FORCE)");
    }
}

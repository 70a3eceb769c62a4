// Stand-in for ServiceStack.OrmLite.PostgreSQL's dialect provider (not served by NuGet here): it opens
// Npgsql connections; the OrmLite stand-in writes PostgreSQL SQL for every connection.
using System.Data;
using Npgsql;

namespace ServiceStack.OrmLite
{
    public static class PostgreSqlDialect
    {
        public static IOrmLiteDialectProvider Provider { get; } = new PostgreSqlDialectProvider();
    }

    public class PostgreSqlDialectProvider : IOrmLiteDialectProvider
    {
        public IDbConnection CreateConnection(string connectionString)
        {
            return new NpgsqlConnection(connectionString);
        }
    }
}

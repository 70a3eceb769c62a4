// Stand-in for ServiceStack.OrmLite's connection factory (not served by NuGet here).
using System.Data;

namespace ServiceStack.Data
{
    public interface IDbConnectionFactory
    {
        IDbConnection OpenDbConnection();
    }
}

namespace ServiceStack.OrmLite
{
    using ServiceStack.Data;

    public interface IOrmLiteDialectProvider
    {
        IDbConnection CreateConnection(string connectionString);
    }

    public class OrmLiteConnectionFactory : IDbConnectionFactory
    {
        public OrmLiteConnectionFactory(string connectionString, IOrmLiteDialectProvider dialectProvider)
        {
            ConnectionString = connectionString;
            DialectProvider = dialectProvider;
        }

        public string ConnectionString { get; set; }

        public IOrmLiteDialectProvider DialectProvider { get; set; }

        public virtual IDbConnection CreateDbConnection()
        {
            // The provider's connection is returned as it is, whereas OrmLite wraps it in its own
            // OrmLiteConnection.
            return DialectProvider.CreateConnection(ConnectionString);
        }

        public virtual IDbConnection OpenDbConnection()
        {
            var connection = CreateDbConnection();
            connection.Open();
            return connection;
        }
    }

    public static class DbConnectionFactoryExtensions
    {
        public static IDbConnection Open(this IDbConnectionFactory factory)
        {
            return factory.OpenDbConnection();
        }
    }
}

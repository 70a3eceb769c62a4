/*
 * Subclass of OrmLite's connection factory that only passes the connection string and dialect to
 * the base constructor.
 */
using ServiceStack.Data;
using ServiceStack.OrmLite;

namespace LanreVik.Db
{
    public class DbConnectionFactory : OrmLiteConnectionFactory
    {
        public DbConnectionFactory(string connectionString, IOrmLiteDialectProvider dialectProvider)
            : base(connectionString, dialectProvider)
        {
        }
    }
}

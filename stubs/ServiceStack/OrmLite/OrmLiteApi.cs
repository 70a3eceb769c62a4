// Stand-in for ServiceStack.OrmLite's IDbConnection extension methods (not served by NuGet here):
// only the members the project's code calls.
using System.Data;
using System.Linq.Expressions;

namespace ServiceStack.OrmLite
{
    public static class OrmLiteReadExpressionsApi
    {
        public static SqlExpression<T> From<T>(this IDbConnection db)
        {
            return new SqlExpression<T>();
        }
    }

    public static class OrmLiteApi
    {
        private static NotSupportedException Pending()
        {
            return new NotSupportedException("The OrmLite stand-in gets its SQL in the issue \"OrmLite stand-in on PostgreSQL\".");
        }

        public static void CreateTableIfNotExists<T>(this IDbConnection db) => throw Pending();

        public static bool TableExists<T>(this IDbConnection db) => throw Pending();

        public static void CreateTable<T>(this IDbConnection db) => throw Pending();

        public static bool ColumnExists<T>(this IDbConnection db, Expression<Func<T, object>> field) => throw Pending();

        public static void AddColumn<T>(this IDbConnection db, Expression<Func<T, object>> field) => throw Pending();

        public static int ExecuteSql(this IDbConnection db, string sql) => throw Pending();

        public static List<T> Select<T>(this IDbConnection db) => throw Pending();

        public static List<T> Select<T>(this IDbConnection db, Expression<Func<T, bool>> predicate) => throw Pending();

        public static List<T> Select<T>(this IDbConnection db, SqlExpression<T> expression) => throw Pending();

        /// <summary>
        /// Runs the query of another table's expression and maps its columns onto T by name.
        /// </summary>
        public static List<T> Select<T>(this IDbConnection db, ISqlExpression expression) => throw Pending();

        public static Task<List<T>> SelectAsync<T>(this IDbConnection db, ISqlExpression expression) => throw Pending();

        public static T Single<T>(this IDbConnection db, Expression<Func<T, bool>> predicate) => throw Pending();

        public static T Single<T>(this IDbConnection db, SqlExpression<T> expression) => throw Pending();

        public static long Insert<T>(this IDbConnection db, T obj, bool selectIdentity = false) => throw Pending();

        public static bool Save<T>(this IDbConnection db, T obj) => throw Pending();

        public static int Update<T>(this IDbConnection db, T obj) => throw Pending();

        public static int Update<T>(this IDbConnection db, object updateOnly, Expression<Func<T, bool>> where) => throw Pending();

        public static int UpdateOnly<T>(this IDbConnection db, Expression<Func<T>> updateFields, Expression<Func<T, bool>> where) => throw Pending();

        public static int Delete<T>(this IDbConnection db, Expression<Func<T, bool>> where) => throw Pending();

        public static int DeleteById<T>(this IDbConnection db, object id) => throw Pending();

        public static long Count<T>(this IDbConnection db, SqlExpression<T> expression) => throw Pending();

        public static Task<long> CountAsync<T>(this IDbConnection db, SqlExpression<T> expression) => throw Pending();

        public static Task<bool> SaveAsync<T>(this IDbConnection db, T obj) => throw Pending();

        public static Task<T> SingleByIdAsync<T>(this IDbConnection db, object id) => throw Pending();

        public static Task<int> UpdateAsync<T>(this IDbConnection db, T obj) => throw Pending();

        public static Task<int> DeleteByIdAsync<T>(this IDbConnection db, object id) => throw Pending();

        public static IDbTransaction OpenTransaction(this IDbConnection db) => throw Pending();

        public static IDbTransaction OpenTransaction(this IDbConnection db, IsolationLevel isolationLevel) => throw Pending();
    }
}

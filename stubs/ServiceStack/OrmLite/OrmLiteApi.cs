// Stand-in for ServiceStack.OrmLite's IDbConnection extension methods (not served by NuGet here):
// only the members the project's code calls, as PostgreSQL SQL run through Npgsql with Dapper.
// Tables and columns are named as ModelDefinition gives them; values always go out as parameters.
using System.Data;
using System.Linq.Expressions;
using Dapper;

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
        private static string Quote(string name) => NamingStrategy.Quote(name);

        private static ModelDefinition Model<T>() => ModelDefinition.For(typeof(T));

        private static DynamicParameters Params(List<object> values)
        {
            var parameters = new DynamicParameters();
            for (var i = 0; i < values.Count; i++)
            {
                parameters.Add("p" + i, values[i]);
            }

            return parameters;
        }

        /// <summary>
        /// Maps rows of the from table onto T: a column goes to T's property of the same name as the
        /// from table's property, else to T's field of the same column name.
        /// </summary>
        private static List<T> Map<T>(ModelDefinition from, IEnumerable<dynamic> rows)
        {
            var into = ModelDefinition.For(typeof(T));
            var list = new List<T>();
            foreach (IDictionary<string, object> row in rows)
            {
                var item = (T)Activator.CreateInstance(typeof(T), true);
                foreach (var column in row)
                {
                    var source = from.GetFieldDefinitionByColumn(column.Key);
                    var target = (source != null ? into.GetFieldDefinition(source.Name) : null) ?? into.GetFieldDefinitionByColumn(column.Key);
                    target?.SetValue(item, SqlWriter.FromDbValue(target.FieldType, column.Value));
                }

                list.Add(item);
            }

            return list;
        }

        private static List<T> Query<T>(IDbConnection db, ModelDefinition from, string sql, List<object> values)
        {
            return Map<T>(from, db.Query(sql, Params(values)));
        }

        private static async Task<List<T>> QueryAsync<T>(IDbConnection db, ModelDefinition from, string sql, List<object> values)
        {
            return Map<T>(from, await db.QueryAsync(sql, Params(values)).ConfigureAwait(false));
        }

        private static string SelectById(ModelDefinition model, object id, List<object> values)
        {
            var columns = string.Join(", ", model.FieldDefinitions.Select(f => Quote(f.FieldName)));
            return "SELECT " + columns + " FROM " + Quote(model.Name) + " WHERE " + Quote(model.PrimaryKey.FieldName) + " = " + SqlWriter.AddParam(values, id);
        }

        /// <summary>
        /// The auto-increment key is left to the database, and so is a [Default] column whose value
        /// is its type's default (e.g. a DateTime never set gets {SYSTEM_UTC}).
        /// </summary>
        private static string InsertStatement<T>(T obj, bool withKey, bool returnKey, List<object> values)
        {
            var model = Model<T>();
            var fields = model.FieldDefinitions.Where(f => (withKey || !f.AutoIncrement)
                && !(f.DefaultValue != null && Equals(f.GetValue(obj), f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null))).ToList();
            var sql = "INSERT INTO " + Quote(model.Name) + (fields.Count == 0 ? " DEFAULT VALUES"
                : " (" + string.Join(", ", fields.Select(f => Quote(f.FieldName))) + ") VALUES ("
                    + string.Join(", ", fields.Select(f => SqlWriter.AddParam(values, f.GetValue(obj)))) + ")");
            return returnKey ? sql + " RETURNING " + Quote(model.PrimaryKey.FieldName) : sql;
        }

        private static string UpdateStatement<T>(T obj, List<object> values)
        {
            var model = Model<T>();
            var sets = model.FieldDefinitions.Where(f => !f.IsPrimaryKey)
                .Select(f => Quote(f.FieldName) + " = " + SqlWriter.AddParam(values, f.GetValue(obj))).ToList();
            return "UPDATE " + Quote(model.Name) + " SET " + string.Join(", ", sets)
                + " WHERE " + Quote(model.PrimaryKey.FieldName) + " = " + SqlWriter.AddParam(values, model.PrimaryKey.GetValue(obj));
        }

        private static bool HasNewAutoIncrementKey<T>(T obj)
        {
            var key = Model<T>().PrimaryKey;
            return key.AutoIncrement && Convert.ToInt64(key.GetValue(obj)) == 0;
        }

        private static string WhereSql<T>(Expression<Func<T, bool>> where, List<object> values)
        {
            return " WHERE " + SqlWriter.Where(where, Model<T>(), values);
        }

        /// <summary>
        /// This returns nothing, unlike OrmLite's CreateTableIfNotExists, which returns true when
        /// it created the table.
        /// </summary>
        public static void CreateTableIfNotExists<T>(this IDbConnection db)
        {
            if (!db.TableExists<T>())
            {
                db.CreateTable<T>();
            }
        }

        /// <summary>
        /// Looks in the connection's current schema (the first of its search_path).
        /// </summary>
        public static bool TableExists<T>(this IDbConnection db)
        {
            return db.ExecuteScalar<long>("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = current_schema() AND table_name = @p0",
                Params(new List<object> { Model<T>().Name })) > 0;
        }

        /// <summary>
        /// Columns from the attributes (AutoIncrement, PrimaryKey, Required, Default, StringLength,
        /// References as a foreign key), then one index per [Index], unique where asked.
        /// </summary>
        public static void CreateTable<T>(this IDbConnection db)
        {
            // This has no overwrite option, unlike OrmLite's CreateTable<T>(overwrite), which can
            // drop an existing table first. Here a plain CREATE TABLE is always issued.
            var model = Model<T>();
            db.Execute("CREATE TABLE " + Quote(model.Name) + " (" + string.Join(", ", model.FieldDefinitions.Select(SqlWriter.ColumnDefinition)) + ")");
            foreach (var field in model.FieldDefinitions.Where(f => f.IsIndexed))
            {
                var name = (field.IsUnique ? "u" : string.Empty) + "idx_" + model.Name + "_" + field.FieldName;
                db.Execute("CREATE " + (field.IsUnique ? "UNIQUE " : string.Empty) + "INDEX " + Quote(name.ToLowerInvariant())
                    + " ON " + Quote(model.Name) + " (" + Quote(field.FieldName) + ")");
            }
        }

        public static bool ColumnExists<T>(this IDbConnection db, Expression<Func<T, object>> field)
        {
            var column = SqlWriter.Column(field.Body, Model<T>()).Trim('"');
            return db.ExecuteScalar<long>("SELECT COUNT(*) FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @p0 AND column_name = @p1",
                Params(new List<object> { Model<T>().Name, column })) > 0;
        }

        public static void AddColumn<T>(this IDbConnection db, Expression<Func<T, object>> field)
        {
            var model = Model<T>();
            var member = (MemberExpression)SqlWriter.StripConvert(field.Body);
            db.Execute("ALTER TABLE " + Quote(model.Name) + " ADD COLUMN " + SqlWriter.ColumnDefinition(model.GetFieldDefinition(member.Member.Name)));
        }

        public static int ExecuteSql(this IDbConnection db, string sql)
        {
            return db.Execute(sql);
        }

        public static List<T> Select<T>(this IDbConnection db)
        {
            return db.Select(db.From<T>());
        }

        public static List<T> Select<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            return db.Select(db.From<T>().Where(predicate));
        }

        public static List<T> Select<T>(this IDbConnection db, SqlExpression<T> expression)
        {
            return db.Select<T>((ISqlExpression)expression);
        }

        /// <summary>
        /// Runs the query of another table's expression and maps its columns onto T by name.
        /// </summary>
        public static List<T> Select<T>(this IDbConnection db, ISqlExpression expression)
        {
            var values = new List<object>();
            return Query<T>(db, expression.ModelDef, expression.ToSelectStatement(values), values);
        }

        public static Task<List<T>> SelectAsync<T>(this IDbConnection db, ISqlExpression expression)
        {
            var values = new List<object>();
            return QueryAsync<T>(db, expression.ModelDef, expression.ToSelectStatement(values), values);
        }

        /// <summary>
        /// The first matching row, or null.
        /// </summary>
        public static T Single<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            return db.Single(db.From<T>().Where(predicate));
        }

        public static T Single<T>(this IDbConnection db, SqlExpression<T> expression)
        {
            return db.Select(expression.Limit(1)).FirstOrDefault();
        }

        /// <summary>
        /// The auto-increment key is always left to the database. With selectIdentity the new key is
        /// returned, else the number of rows inserted.
        /// </summary>
        public static long Insert<T>(this IDbConnection db, T obj, bool selectIdentity = false)
        {
            var values = new List<object>();
            var sql = InsertStatement(obj, false, selectIdentity, values);
            return selectIdentity ? Convert.ToInt64(db.ExecuteScalar(sql, Params(values))) : db.Execute(sql, Params(values));
        }

        /// <summary>
        /// Inserts a row with a new auto-increment key (and sets the key on obj) or a key not yet
        /// stored, else updates the stored row. True when a row was inserted.
        /// </summary>
        public static bool Save<T>(this IDbConnection db, T obj)
        {
            return db.SaveAsync(obj).GetAwaiter().GetResult();
        }

        public static async Task<bool> SaveAsync<T>(this IDbConnection db, T obj)
        {
            var model = Model<T>();
            var values = new List<object>();
            if (HasNewAutoIncrementKey(obj))
            {
                var id = await db.ExecuteScalarAsync(InsertStatement(obj, false, true, values), Params(values)).ConfigureAwait(false);
                model.PrimaryKey.SetValue(obj, SqlWriter.FromDbValue(model.PrimaryKey.FieldType, id));
                return true;
            }

            if (await db.ExecuteAsync(UpdateStatement(obj, values), Params(values)).ConfigureAwait(false) > 0)
            {
                return false;
            }

            values.Clear();
            await db.ExecuteAsync(InsertStatement(obj, true, false, values), Params(values)).ConfigureAwait(false);
            return true;
        }

        public static int Update<T>(this IDbConnection db, T obj)
        {
            var values = new List<object>();
            return db.Execute(UpdateStatement(obj, values), Params(values));
        }

        public static Task<int> UpdateAsync<T>(this IDbConnection db, T obj)
        {
            var values = new List<object>();
            return db.ExecuteAsync(UpdateStatement(obj, values), Params(values));
        }

        /// <summary>
        /// Sets the columns named by updateOnly's properties on the rows where matches.
        /// </summary>
        public static int Update<T>(this IDbConnection db, object updateOnly, Expression<Func<T, bool>> where)
        {
            var model = Model<T>();
            var values = new List<object>();
            var sets = updateOnly.GetType().GetProperties()
                .Select(p => Quote(model.GetFieldDefinition(p.Name).FieldName) + " = " + SqlWriter.AddParam(values, p.GetValue(updateOnly))).ToList();
            return db.Execute("UPDATE " + Quote(model.Name) + " SET " + string.Join(", ", sets) + WhereSql(where, values), Params(values));
        }

        /// <summary>
        /// Sets only the members assigned in () => new T { A = ..., B = ... }.
        /// </summary>
        public static int UpdateOnly<T>(this IDbConnection db, Expression<Func<T>> updateFields, Expression<Func<T, bool>> where)
        {
            var values = new List<object>();
            var sets = SqlWriter.Assignments(updateFields, Model<T>())
                .Select(a => Quote(a.Field.FieldName) + " = " + SqlWriter.AddParam(values, a.Value)).ToList();
            return db.Execute("UPDATE " + Quote(Model<T>().Name) + " SET " + string.Join(", ", sets) + WhereSql(where, values), Params(values));
        }

        public static int Delete<T>(this IDbConnection db, Expression<Func<T, bool>> where)
        {
            var values = new List<object>();
            return db.Execute("DELETE FROM " + Quote(Model<T>().Name) + WhereSql(where, values), Params(values));
        }

        public static int DeleteById<T>(this IDbConnection db, object id)
        {
            return db.DeleteByIdAsync<T>(id).GetAwaiter().GetResult();
        }

        public static Task<int> DeleteByIdAsync<T>(this IDbConnection db, object id)
        {
            var model = Model<T>();
            var values = new List<object>();
            return db.ExecuteAsync("DELETE FROM " + Quote(model.Name) + " WHERE " + Quote(model.PrimaryKey.FieldName) + " = " + SqlWriter.AddParam(values, id), Params(values));
        }

        public static Task<long> CountAsync<T>(this IDbConnection db, SqlExpression<T> expression)
        {
            var values = new List<object>();
            return db.ExecuteScalarAsync<long>(expression.ToCountStatement(values), Params(values));
        }

        public static async Task<T> SingleByIdAsync<T>(this IDbConnection db, object id)
        {
            var values = new List<object>();
            return (await QueryAsync<T>(db, Model<T>(), SelectById(Model<T>(), id, values), values).ConfigureAwait(false)).FirstOrDefault();
        }

        /// <summary>
        /// This only begins the transaction on the connection, unlike OrmLite, which wraps it and
        /// records it on its connection so that later commands join it. The Dapper calls in this
        /// class pass no transaction.
        /// </summary>
        public static IDbTransaction OpenTransaction(this IDbConnection db)
        {
            return db.BeginTransaction();
        }

        public static IDbTransaction OpenTransaction(this IDbConnection db, IsolationLevel isolationLevel)
        {
            return db.BeginTransaction(isolationLevel);
        }
    }
}

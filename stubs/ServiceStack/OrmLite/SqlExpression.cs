// Stand-in for ServiceStack.OrmLite's SqlExpression<T> (not served by NuGet here): it collects
// the query's parts and writes them as PostgreSQL with parameters.
using System.Linq.Expressions;

namespace ServiceStack.OrmLite
{
    public interface ISqlExpression
    {
        ModelDefinition ModelDef { get; }

        /// <summary>
        /// SELECT of the table's columns with WHERE, ORDER BY, LIMIT and OFFSET; the values are
        /// added to parameters.
        /// </summary>
        string ToSelectStatement(List<object> parameters);
    }

    public class SqlExpression<T> : ISqlExpression
    {
        public SqlExpression()
        {
            ModelDef = ModelDefinition.For(typeof(T));
        }

        public ModelDefinition ModelDef { get; }

        /// <summary>
        /// Each part is an Expression&lt;Func&lt;T,bool&gt;&gt; or a raw filter with its
        /// {0}-style parameters; the parts are joined with AND.
        /// </summary>
        public List<object> WhereParts { get; } = new();

        public List<(LambdaExpression Expression, string Sql, bool Desc)> OrderByParts { get; } = new();

        public int? Rows { get; set; }

        public int? Offset { get; set; }

        public SqlExpression<T> Where(Expression<Func<T, bool>> predicate)
        {
            WhereParts.Add(predicate);
            return this;
        }

        public SqlExpression<T> Where(string sqlFilter, params object[] filterParams)
        {
            WhereParts.Add((sqlFilter, filterParams));
            return this;
        }

        public SqlExpression<T> OrderBy<TKey>(Expression<Func<T, TKey>> keySelector)
        {
            OrderByParts.Clear();
            OrderByParts.Add((keySelector, null, false));
            return this;
        }

        /// <summary>
        /// Raw ORDER BY text, e.g. "name DESC, id".
        /// </summary>
        public SqlExpression<T> OrderBy(string orderBy)
        {
            OrderByParts.Clear();
            OrderByParts.Add((null, orderBy, false));
            return this;
        }

        public SqlExpression<T> Take(int? rows)
        {
            Rows = rows;
            return this;
        }

        public SqlExpression<T> Skip(int? skip)
        {
            Offset = skip;
            return this;
        }

        public SqlExpression<T> Limit(int rows)
        {
            Rows = rows;
            return this;
        }

        public string ToSelectStatement(List<object> parameters)
        {
            var columns = string.Join(", ", ModelDef.FieldDefinitions.Select(f => NamingStrategy.Quote(f.FieldName)));
            var sql = "SELECT " + columns + " FROM " + NamingStrategy.Quote(ModelDef.Name) + WhereClause(parameters);
            if (OrderByParts.Count > 0)
            {
                sql += " ORDER BY " + string.Join(", ", OrderByParts.Select(a => a.Sql
                    ?? SqlWriter.Column(a.Expression.Body, ModelDef) + (a.Desc ? " DESC" : string.Empty)));
            }

            if (Rows.HasValue)
            {
                sql += " LIMIT " + SqlWriter.AddParam(parameters, Rows.Value);
            }

            if (Offset.HasValue)
            {
                sql += " OFFSET " + SqlWriter.AddParam(parameters, Offset.Value);
            }

            return sql;
        }

        /// <summary>
        /// Counts the rows the filter matches; ordering and paging are left out.
        /// </summary>
        public string ToCountStatement(List<object> parameters)
        {
            return "SELECT COUNT(*) FROM " + NamingStrategy.Quote(ModelDef.Name) + WhereClause(parameters);
        }

        /// <summary>
        /// " WHERE part1 AND part2 ...", or empty without parts.
        /// </summary>
        public string WhereClause(List<object> parameters)
        {
            if (WhereParts.Count == 0)
            {
                return string.Empty;
            }

            return " WHERE " + string.Join(" AND ", WhereParts.Select(part => part is (string sql, object[] filterParams)
                ? "(" + SqlWriter.Raw(sql, filterParams, parameters) + ")"
                : SqlWriter.Where((LambdaExpression)part, ModelDef, parameters)));
        }

        /// <summary>
        /// The quoted column of a property of TTable, as OrmLite names it.
        /// </summary>
        public string Column<TTable>(string propertyName)
        {
            var field = ModelDefinition.For(typeof(TTable)).GetFieldDefinition(propertyName)
                ?? throw new ArgumentException($"{typeof(TTable).Name} has no field '{propertyName}'", nameof(propertyName));
            return NamingStrategy.Quote(field.FieldName);
        }
    }
}

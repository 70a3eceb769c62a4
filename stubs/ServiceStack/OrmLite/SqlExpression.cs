// Stand-in for ServiceStack.OrmLite's SqlExpression<T> (not served by NuGet here): it collects
// the query's parts; the OrmLite stand-in turns them into SQL with parameters.
using System.Linq.Expressions;

namespace ServiceStack.OrmLite
{
    public interface ISqlExpression
    {
        ModelDefinition ModelDef { get; }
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

        public SqlExpression<T> And(Expression<Func<T, bool>> predicate) => Where(predicate);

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

        public SqlExpression<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> keySelector)
        {
            OrderByParts.Clear();
            OrderByParts.Add((keySelector, null, true));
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

        public SqlExpression<T> Limit(int skip, int rows)
        {
            Offset = skip;
            Rows = rows;
            return this;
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

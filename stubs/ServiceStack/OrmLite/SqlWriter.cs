// Stand-in for ServiceStack.OrmLite's PostgreSQL SQL writer (not served by NuGet here): lambda filters,
// column definitions and value conversion, only in the forms the project's code uses. Values always
// go out as parameters (@p0, @p1, ...).
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using ServiceStack.DataAnnotations;
using ServiceStack.Text;

namespace ServiceStack.OrmLite
{
    public static class SqlWriter
    {
        /// <summary>
        /// Adds the value to the parameter list and gives its placeholder.
        /// </summary>
        public static string AddParam(List<object> parameters, object value)
        {
            parameters.Add(ToDbValue(value));
            return "@p" + (parameters.Count - 1);
        }

        /// <summary>
        /// A raw filter such as "name = {0}": each {n} becomes the placeholder of filterParams[n].
        /// </summary>
        public static string Raw(string sql, object[] filterParams, List<object> parameters)
        {
            var names = (filterParams ?? Array.Empty<object>()).Select(a => AddParam(parameters, a)).ToArray();
            return Regex.Replace(sql, @"\{(\d+)\}", m => names[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>
        /// Predicate forms: comparisons (== null gives IS NULL), &amp;&amp;, ||, !, bool columns,
        /// members of the lambda's parameter as columns, everything else evaluated as a value.
        /// </summary>
        public static string Where(LambdaExpression predicate, ModelDefinition model, List<object> parameters)
        {
            return Logical(predicate.Body, model, parameters);
        }

        private static string Logical(Expression e, ModelDefinition model, List<object> parameters)
        {
            return IsColumn(e) && StripConvert(e).Type == typeof(bool)
                ? Column(e, model) + " = true"
                : Visit(e, model, parameters);
        }

        private static string Visit(Expression e, ModelDefinition model, List<object> parameters)
        {
            if (IsColumn(e))
            {
                return Column(e, model);
            }

            if (!ReferencesParameter(e))
            {
                return AddParam(parameters, Evaluate(e));
            }

            switch (e.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.OrElse:
                    var b = (BinaryExpression)e;
                    var op = e.NodeType == ExpressionType.AndAlso ? " AND " : " OR ";
                    return "(" + Logical(b.Left, model, parameters) + op + Logical(b.Right, model, parameters) + ")";
                case ExpressionType.Not:
                    return "NOT (" + Logical(((UnaryExpression)e).Operand, model, parameters) + ")";
                case ExpressionType.Convert:
                    return Visit(((UnaryExpression)e).Operand, model, parameters);
                case ExpressionType.Equal:
                case ExpressionType.NotEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                    var c = (BinaryExpression)e;
                    var nullSide = !ReferencesParameter(c.Right) && Evaluate(c.Right) == null ? c.Left
                        : !ReferencesParameter(c.Left) && Evaluate(c.Left) == null ? c.Right : null;
                    if (nullSide != null && (e.NodeType == ExpressionType.Equal || e.NodeType == ExpressionType.NotEqual))
                    {
                        return Visit(nullSide, model, parameters) + (e.NodeType == ExpressionType.Equal ? " IS NULL" : " IS NOT NULL");
                    }

                    return Visit(c.Left, model, parameters) + " " + Operator(e.NodeType) + " " + Visit(c.Right, model, parameters);
                default:
                    // Method calls are refused here, such as a string's StartsWith or a list's
                    // Contains, which OrmLite writes as LIKE and IN conditions. Arithmetic on a
                    // column, as in a.Price * 2 > 10, is refused too.
                    throw new NotSupportedException($"The OrmLite stand-in cannot write '{e}' as SQL.");
            }
        }

        private static string Operator(ExpressionType type) => type switch
        {
            ExpressionType.Equal => "=",
            ExpressionType.NotEqual => "<>",
            ExpressionType.LessThan => "<",
            ExpressionType.LessThanOrEqual => "<=",
            ExpressionType.GreaterThan => ">",
            _ => ">=",
        };

        public static Expression StripConvert(Expression e)
        {
            while (e.NodeType == ExpressionType.Convert || e.NodeType == ExpressionType.ConvertChecked)
            {
                e = ((UnaryExpression)e).Operand;
            }

            return e;
        }

        /// <summary>
        /// A member of the lambda's parameter, e.g. a.Id, also through an interface or a boxing cast.
        /// </summary>
        private static bool IsColumn(Expression e)
        {
            return StripConvert(e) is MemberExpression m && m.Expression != null && StripConvert(m.Expression) is ParameterExpression;
        }

        /// <summary>
        /// The quoted column of a member expression such as a => a.ShopRelationTypeId.
        /// </summary>
        public static string Column(Expression e, ModelDefinition model)
        {
            var member = (MemberExpression)StripConvert(e);
            var field = model.GetFieldDefinition(member.Member.Name)
                ?? throw new ArgumentException($"{model.ModelName} has no field '{member.Member.Name}'");
            return NamingStrategy.Quote(field.FieldName);
        }

        private static bool ReferencesParameter(Expression e)
        {
            var finder = new ParameterFinder();
            finder.Visit(e);
            return finder.Found;
        }

        private class ParameterFinder : ExpressionVisitor
        {
            public bool Found { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Found = true;
                return node;
            }
        }

        public static object Evaluate(Expression e)
        {
            if (e is ConstantExpression constant)
            {
                return constant.Value;
            }

            return Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();
        }

        /// <summary>
        /// The column/value pairs of () => new T { A = x, B = y }.
        /// </summary>
        public static List<(FieldDefinition Field, object Value)> Assignments(LambdaExpression memberInit, ModelDefinition model)
        {
            var init = (MemberInitExpression)memberInit.Body;
            return init.Bindings.Cast<MemberAssignment>()
                .Select(a => (model.GetFieldDefinition(a.Member.Name), Evaluate(a.Expression)))
                .ToList();
        }

        public static string ColumnDefinition(FieldDefinition field)
        {
            var sql = NamingStrategy.Quote(field.FieldName) + " " + ColumnType(field);
            if (field.IsPrimaryKey)
            {
                return sql + " PRIMARY KEY";
            }

            if (!field.IsNullable || field.IsRequired)
            {
                sql += " NOT NULL";
            }

            if (field.DefaultValue != null)
            {
                sql += " DEFAULT " + (field.DefaultValue == "{SYSTEM_UTC}" ? "(now() at time zone 'utc')" : field.DefaultValue);
            }

            if (field.ReferencesType != null)
            {
                var target = ModelDefinition.For(field.ReferencesType);
                sql += " REFERENCES " + NamingStrategy.Quote(target.Name) + " (" + NamingStrategy.Quote(target.PrimaryKey.FieldName) + ")";
            }

            return sql;
        }

        private static string ColumnType(FieldDefinition field)
        {
            var type = Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType;
            if (field.AutoIncrement)
            {
                return type == typeof(long) ? "BIGSERIAL" : "SERIAL";
            }

            if (type.IsEnum)
            {
                return type.GetCustomAttribute<EnumAsIntAttribute>() != null ? "INTEGER" : "TEXT";
            }

            return Type.GetTypeCode(type) switch
            {
                TypeCode.Boolean => "BOOLEAN",
                TypeCode.Byte or TypeCode.SByte or TypeCode.Int16 or TypeCode.UInt16 or TypeCode.Int32 => "INTEGER",
                TypeCode.UInt32 or TypeCode.Int64 or TypeCode.UInt64 => "BIGINT",
                TypeCode.Single => "REAL",
                TypeCode.Double => "DOUBLE PRECISION",
                TypeCode.Decimal => "NUMERIC",
                TypeCode.DateTime => "TIMESTAMP",
                TypeCode.Char => "CHAR(1)",
                TypeCode.String => field.FieldLength.HasValue ? $"VARCHAR({field.FieldLength})" : "TEXT",
                _ => type == typeof(Guid) ? "UUID"
                    : type == typeof(DateTimeOffset) ? "TIMESTAMPTZ"
                    : type == typeof(TimeSpan) ? "INTERVAL"
                    : type == typeof(byte[]) ? "BYTEA"
                    : "TEXT",
            };
        }

        /// <summary>
        /// Complex values (lists, objects) are stored as JSON text.
        /// </summary>
        private static bool IsComplex(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]));
        }

        /// <summary>
        /// Enums as their name (as numbers with [EnumAsInt]); DateTimes as UTC wall-clock time in a
        /// timestamp column; complex values as JSON.
        /// </summary>
        public static object ToDbValue(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case Enum e:
                    return e.GetType().GetCustomAttribute<EnumAsIntAttribute>() != null ? Convert.ToInt64(e) : e.ToString();
                case DateTime d:
                    return DateTime.SpecifyKind(d.Kind == DateTimeKind.Local ? d.ToUniversalTime() : d, DateTimeKind.Unspecified);
                default:
                    return IsComplex(value.GetType()) ? JsonSerializer.SerializeToString(value, value.GetType()) : value;
            }
        }

        public static object FromDbValue(Type type, object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }

            if (target.IsEnum)
            {
                return value is string s ? Enum.Parse(target, s, true) : Enum.ToObject(target, value);
            }

            if (value is string json && IsComplex(target))
            {
                return JsonSerializer.DeserializeFromString(json, target);
            }

            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Applies a request's filter and sort options to an OrmLite query. SetWhere looks up each option's
 * field on the model, converts its text value to that field's type through ToFieldValue, and adds
 * one parameterised Where clause per option. SetOrderBy joins the sort options into a single ORDER
 * BY. The text operations cast the column to text and use ILIKE, which is PostgreSQL syntax.
 */
using System.Globalization;
using ServiceStack.OrmLite;

namespace Obdalor.Common
{
    /// <summary>
    /// Turns a RequestList's filter and sort options into the query; DataField and Selector name
    /// properties of the queried table, and values are passed as parameters.
    /// </summary>
    public static class SqlExpressionExtensions
    {
        public static SqlExpression<T> SetWhere<T>(this SqlExpression<T> expression, List<FilterOption> filterOptions)
        {
            foreach (var option in filterOptions)
            {
                // An unknown DataField throws here, but clauses already added for earlier options
                // stay on the expression.
                var field = expression.ModelDef.GetFieldDefinition(option.DataField)
                    ?? throw new ArgumentException($"Unknown filter field '{option.DataField}'");
                var column = expression.Column<T>(field.Name);
                // A date value wins over the text. Otherwise the text is converted, so "42" on an
                // int field becomes 42, and text that does not convert throws even for the pattern
                // cases below.
                var value = option.FilterDateValue.HasValue ? (object)option.FilterDateValue.Value : ToFieldValue(option.FilterValue, field.FieldType);

                switch (option.FilterOperationEnum)
                {
                    case FilterOperations.Equals:
                        expression.Where(column + " = {0}", value);
                        break;
                    case FilterOperations.NotEquals:
                        expression.Where(column + " <> {0}", value);
                        break;
                    case FilterOperations.Greater:
                        expression.Where(column + " > {0}", value);
                        break;
                    case FilterOperations.GreaterOrEqual:
                        expression.Where(column + " >= {0}", value);
                        break;
                    case FilterOperations.Less:
                        expression.Where(column + " < {0}", value);
                        break;
                    case FilterOperations.LessOrEqual:
                        expression.Where(column + " <= {0}", value);
                        break;
                    // The pattern cases bind the raw FilterValue with % wildcards added, not the
                    // converted value. The ::text cast lets them match numeric or date columns
                    // too.
                    case FilterOperations.StartsWith:
                        expression.Where(column + "::text ILIKE {0}", option.FilterValue + "%");
                        break;
                    case FilterOperations.EndsWith:
                        expression.Where(column + "::text ILIKE {0}", "%" + option.FilterValue);
                        break;
                    case FilterOperations.Contains:
                        expression.Where(column + "::text ILIKE {0}", "%" + option.FilterValue + "%");
                        break;
                    case FilterOperations.NotContains:
                        expression.Where(column + "::text NOT ILIKE {0}", "%" + option.FilterValue + "%");
                        break;
                    case FilterOperations.In:
                    case FilterOperations.NotIn:
                        // For example, " 1, 2,,3" on an int field becomes 1, 2 and 3: entries are
                        // trimmed and empty ones dropped, then "{0}, {1}, {2}" binds them in
                        // order.
                        var values = (option.FilterValue ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                            .Select(a => ToFieldValue(a, field.FieldType)).ToArray();
                        var placeholders = string.Join(", ", values.Select((a, i) => "{" + i + "}"));
                        var not = option.FilterOperationEnum == FilterOperations.NotIn ? "NOT " : string.Empty;
                        // An empty list matches no rows for In (1 = 0) and every row for NotIn (1
                        // = 1).
                        expression.Where(values.Length == 0 ? (not.Length == 0 ? "1 = 0" : "1 = 1") : column + " " + not + "IN (" + placeholders + ")", values);
                        break;
                    default:
                        throw new ArgumentException($"Unknown filter operation '{option.FilterOperation}'");
                }
            }

            return expression;
        }

        public static SqlExpression<T> SetOrderBy<T>(this SqlExpression<T> expression, List<SortOption> sortOptions)
        {
            // Each Selector goes through Column, so it must name a model property. Options keep
            // their list order, and the first one sorts first.
            var parts = sortOptions.Select(a => expression.Column<T>(a.Selector) + (a.Desc ? " DESC" : " ASC"));
            return expression.OrderBy(string.Join(", ", parts));
        }

        /// <summary>
        /// Nullable types are unwrapped, so int? converts like int. Null or a string field returns
        /// the text unchanged, enums parse by name in any letter case, and other types use the
        /// invariant culture, so "1.5" always reads with a decimal point.
        /// </summary>
        private static object ToFieldValue(string text, Type fieldType)
        {
            var type = Nullable.GetUnderlyingType(fieldType) ?? fieldType;
            if (text == null || type == typeof(string))
            {
                return text;
            }

            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }

            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}

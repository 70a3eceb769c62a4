using System;
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace Obdalor.Common
{
    public class FilterOption 
    {
        /// <summary>
        /// Name van de DTO
        /// </summary>
        public string DataField { get; set; }

        /// <summary>
        /// Operatie:
        ///     *  = is Operations.Equals
        ///     *  &lt;&gt; is Operations.NotEquals
        ///     *  &gt; is Operations.GreaterThan; p.Age &gt; 3;
        ///     *  &gt;= is Operations.GreaterThanOrEqual; p.Age &gt;= 3
        ///     *  &lt; is Operations.LessThan; p.Age &lt; 3;
        ///     *  &lt;= is Operations.LessThanOrEqual; p.Age &lt;= 3
        ///     *  startswith is Operations.StartsWith
        ///     *  endswith is Operations.EndsWith
        ///     *  contains is Operations.Contains
        ///     *  notcontains is Operations.NotContains
        ///     *  in is Operations.In
        ///     *  not in is Operations.NotIn
        /// </summary>
        public string FilterOperation { get; set; }

        /// <summary>
        /// Value voor het filter (voor Date waarden mag je 'yesterday', 'today', 'tomorrow' gebruiken
        /// </summary>
        public string FilterValue { get; set; }

        /// <summary>
        /// Kept beside FilterValue so a date filter can carry a parsed value.
        /// </summary>
        public DateTime? FilterDateValue { get; set; }

        /// <summary>
        /// Operatie:
        ///     * Equals is =
        ///     * NotEquals is &lt;&gt;
        ///     * GreaterThan  is &gt;
        ///     * GreaterThanOrEqual  is &gt;=
        ///     * LessThan  is &lt;
        ///     * LessThanOrEquals  is &lt;=
        ///     * Contains is contains
        ///     * StartsWith is startswith
        ///     * EndsWith is endswith
        ///     * NotContains is notcontains
        ///     * In is in
        ///     * NotIn is not in
        /// </summary>
        public FilterOperations FilterOperationEnum
        {
            // Matching is exact and case-sensitive, so "StartsWith", "=>" or an added space all
            // fall through to Undefined.
            get
            {
                switch (FilterOperation)
                {
                    case "=":
                        return FilterOperations.Equals;
                    case "<>":
                        return FilterOperations.NotEquals;
                    case ">":
                        return FilterOperations.GreaterThan;
                    case ">=":
                        return FilterOperations.GreaterThanOrEqual;
                    case "<":
                        return FilterOperations.LessThan;
                    case "<=":
                        return FilterOperations.LessThanOrEqual;
                    case "startswith":
                        return FilterOperations.StartsWith;
                    case "endswith":
                        return FilterOperations.EndsWith;
                    case "contains":
                        return FilterOperations.Contains;
                    case "notcontains":
                        return FilterOperations.NotContains;
                    case "in":
                        return FilterOperations.In;
                    // The text for NotIn holds a space, unlike "notcontains", so both spellings
                    // must be kept as they are.
                    case "not in":
                        return FilterOperations.NotIn;
                    // Null, empty or unknown text maps to Undefined rather than throwing.
                    default:
                        return FilterOperations.Undefined;
                }
            }
            // The setter stores the text form, so reading the enum back gives the same value for
            // every known case.
            set
            {
                switch (value)
                {
                    case FilterOperations.Equals:
                        FilterOperation = "=";
                        break;
                    case FilterOperations.NotEquals:
                        FilterOperation = "<>";
                        break;
                    case FilterOperations.GreaterThan:
                        FilterOperation = ">";
                        break;
                    case FilterOperations.GreaterThanOrEqual:
                        FilterOperation = ">=";
                        break;
                    case FilterOperations.LessThan:
                        FilterOperation = "<";
                        break;
                    case FilterOperations.LessThanOrEqual:
                        FilterOperation = "<=";
                        break;
                    case FilterOperations.StartsWith:
                        FilterOperation = "startswith";
                        break;
                    case FilterOperations.EndsWith:
                        FilterOperation = "endswith";
                        break;
                    case FilterOperations.Contains:
                        FilterOperation = "contains";
                        break;
                    case FilterOperations.NotContains:
                        FilterOperation = "notcontains";
                        break;
                    case FilterOperations.In:
                        FilterOperation = "in";
                        break;
                    case FilterOperations.NotIn:
                        FilterOperation = "not in";
                        break;
                    // Undefined and any other value store an empty string, which the getter reads
                    // back as Undefined.
                    default:
                        FilterOperation = String.Empty;
                        break;
                }
            }
        }
    }
}

/*
 * Describes one filter condition as a field name, an operator string and a value.
 * FilterOperationEnum converts between the operator text and the FilterOperations enum in both
 * directions and has no storage of its own. The getter matches exact, case-sensitive strings, and
 * any unmatched text, including null, gives Undefined. The setter writes the matching string for
 * each of the twelve listed operators and an empty string for anything else, so those twelve
 * round-trip unchanged.
 */
using System;
using System.Web;
using Obdalor.Common;
namespace Obdalor.Common
{
    public class FilterOption
    {
        public string DataField { get; set; }
        /// <summary>
        /// Raw operator text, the only place the operator is stored; FilterOperationEnum reads and
        /// writes this property.
        /// </summary>
        public string FilterOperation { get; set; }
        public string FilterValue { get; set; }
        /// <summary>
        /// Nullable date kept apart from the text FilterValue, so a condition can carry a date
        /// without parsing text.
        /// </summary>
        public DateTime? FilterDateValue { get; set; }

        /// <summary>
        /// Typed view of FilterOperation: setting Greater stores "&gt;" and reading it back gives
        /// Greater.
        /// </summary>
        public FilterOperations FilterOperationEnum
        {
            get 
            {
                switch(FilterOperation)
                {
                    case "=":
                    return FilterOperations.Equals;

                    case "<>":
                        return FilterOperations.NotEquals;
                    case ">":
                        return FilterOperations.Greater;
                    case ">=":
                        return FilterOperations.GreaterOrEqual;
                    case "<":
                        return FilterOperations.Less;
                    case "<=":
                        return FilterOperations.LessOrEqual;
                    // Word operators are lowercase, so "StartsWith" or "CONTAINS" fall through to
                    // Undefined.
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
                    // The space is part of the token: "notin" or "not  in" give Undefined.
                    case "not in":
                        return FilterOperations.NotIn;
                 
                        // Covers null, empty and unknown text such as "==", which all read as
                        // Undefined.
                        default:
                        return FilterOperations.Undefined;
                }

            }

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
                    case FilterOperations.Greater:
                        FilterOperation = ">";
                        break;
                    case FilterOperations.GreaterOrEqual:
                        FilterOperation = ">=";
                        break;
                    case FilterOperations.Less:
                        FilterOperation = "<";
                        break;
                    case FilterOperations.LessOrEqual:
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

                    // Undefined and unlisted enum values store an empty string, which the getter
                    // then reads back as Undefined.
                    default:
                        FilterOperation = "";
                        break;
                }
               

            }
           
        }
    }
}

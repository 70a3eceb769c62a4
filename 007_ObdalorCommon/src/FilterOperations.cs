/*
 * Comparison kinds a filter can apply, with Undefined as the zero default.
 */
namespace Obdalor.Common;

public enum FilterOperations
{
    Undefined,
    Equals,
    NotEquals,
    Greater,
    GreaterOrEqual,
    Less,
    LessOrEqual,
    StartsWith,
    EndsWith,
    Contains,
    NotContains,
    In,
    NotIn,
}

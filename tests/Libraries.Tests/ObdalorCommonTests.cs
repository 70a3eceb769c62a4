/*
 * Checks two helpers: the mapping between a filter option's operation text and its enum value in
 * both directions, and cache keys built by joining their parts with colons.
 */
using Obdalor.Common;

namespace Libraries.Tests;

public class ObdalorCommonTests
{
    [Theory]
    [InlineData("=", FilterOperations.Equals)]
    [InlineData("<>", FilterOperations.NotEquals)]
    [InlineData(">=", FilterOperations.GreaterOrEqual)]
    [InlineData("<", FilterOperations.Less)]
    [InlineData("startswith", FilterOperations.StartsWith)]
    [InlineData("notcontains", FilterOperations.NotContains)]
    [InlineData("not in", FilterOperations.NotIn)]
    public void FilterOperationTextAndEnumRoundTrip(string text, FilterOperations operation)
    {
        // Setting the text yields the enum, and setting the enum yields the same text back, so
        // each pair maps one to one.
        Assert.Equal(operation, new FilterOption { FilterOperation = text }.FilterOperationEnum);
        Assert.Equal(text, new FilterOption { FilterOperationEnum = operation }.FilterOperation);
    }

    [Fact]
    public void UnknownFilterOperationIsUndefinedAndStoresEmptyText()
    {
        // Matching is exact: a different case or a missing space gives Undefined, which maps back
        // to empty text.
        Assert.Equal(FilterOperations.Undefined, new FilterOption { FilterOperation = "StartsWith" }.FilterOperationEnum);
        Assert.Equal(FilterOperations.Undefined, new FilterOption { FilterOperation = "notin" }.FilterOperationEnum);
        Assert.Equal("", new FilterOption { FilterOperationEnum = FilterOperations.Undefined }.FilterOperation);
    }

    [Fact]
    public void CacheKeysJoinTheirPartsWithColons()
    {
        Assert.Equal("user", CacheKeyProvider.Get("user"));
        // A single null part gives null, while a null later part leaves a trailing colon, as in
        // "a:".
        Assert.Null(CacheKeyProvider.Get(null));
        Assert.Equal("user:42:en", CacheKeyProvider.Get("user", "42", "en"));
        Assert.Equal("a:", CacheKeyProvider.Get("a", null));
        // Ten parts still join in order, with nine colons.
        Assert.Equal("1:2:3:4:5:6:7:8:9:10", CacheKeyProvider.Get("1", "2", "3", "4", "5", "6", "7", "8", "9", "10"));
    }
}

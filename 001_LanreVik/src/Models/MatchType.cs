namespace LanreVik.Models
{
    /// <summary>
    /// Indicates if the search result entry matched on the name, description or is not specified.
    /// </summary>
    public enum MatchType
    {
        /// <summary>
        /// Zero is the default, so an unset match reads as NotSpecified.
        /// </summary>
        NotSpecified = 0,
        Name = 1,
        Description = 2
    }
}

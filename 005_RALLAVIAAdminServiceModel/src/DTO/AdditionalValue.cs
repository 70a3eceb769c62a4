namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// Voegt een extra keuze toe aan een filtergroep
    /// </summary>
    public class AdditionalValue
    {
        /// <summary>
        /// Key and Value are plain strings; nothing here keeps Key unique.
        /// </summary>
        public string Key { get; set; }
        public string Value { get; set; }
    }
}

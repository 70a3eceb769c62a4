namespace RALLAVIA.Admin.ServiceModel.Updates
{
    /// <summary>
    /// Chat update payload; the two int ids are always present, and only IdAdvertisement may be
    /// null.
    /// </summary>
    public sealed class ChatMessage
    {
        /// <summary>
        /// null als het een sessie betreft
        /// </summary>
        public int? IdAdvertisement { get; set; }
        public int IdCustomer { get; set; }
        public int IdAdvertisementCustomer { get; set; }
        public string EventCode { get; set; }
    }
}

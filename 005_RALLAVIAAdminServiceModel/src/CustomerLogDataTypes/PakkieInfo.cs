/*
 * Serializable customer log payload with a title, integer price and commission, seller id,
 * reference, transaction id and state, all as plain fields; Price and Commission are whole
 * numbers, not decimals.
 */
using ServiceStack.Text;

namespace RALLAVIA.Admin.ServiceModel.CustomerLogDataTypes
{
    [RuntimeSerializable]
    public class PakkieInfo
    {
        public string Title { get; set; }
        public int Price { get; set; }
        public int Commission { get; set; }
        public string Seller_UUID { get; set; }
        public string Reference { get; set; }
        public string TransactionId { get; set; }
        public string State { get; set; }
    }
}

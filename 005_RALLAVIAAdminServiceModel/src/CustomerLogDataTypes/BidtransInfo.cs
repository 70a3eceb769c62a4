/*
 * Carries one string value for a customer log entry, marked for runtime serialization.
 */
using ServiceStack.Text;

namespace RALLAVIA.Admin.ServiceModel.CustomerLogDataTypes
{
    [RuntimeSerializable]
    public class BidtransInfo
    {
        public string SomeBidtransProperty { get; set; }
    }
}

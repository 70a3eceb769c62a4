/*
 * Customer log payload holding one phone number string.
 */
using ServiceStack.Text;

namespace RALLAVIA.Admin.ServiceModel.CustomerLogDataTypes
{
    [RuntimeSerializable]
    public class PhoneInfo
    {
        public string PhoneNumber { get; set; }
    }
}

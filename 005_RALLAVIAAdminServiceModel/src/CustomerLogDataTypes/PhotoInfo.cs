/*
 * Customer log payload pairing a photo URL with its description.
 */
using ServiceStack.Text;

namespace RALLAVIA.Admin.ServiceModel.CustomerLogDataTypes
{
    [RuntimeSerializable]
    public class PhotoInfo
    {
        public string Description { get; set; }
        public string Url { get; set; }
    }
}

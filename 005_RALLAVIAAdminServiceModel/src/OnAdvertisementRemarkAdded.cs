/*
 * Void notification message carrying only an Id and declaring no route.
 */
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    public class OnAdvertisementRemarkAdded : IReturnVoid
    {
        public int Id { get; set; }
    }
}

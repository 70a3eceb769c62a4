using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// The list request that GetAdvertisements and GetAdvertisementIds share: paging, sorting and
    /// filters come from RequestList.
    /// </summary>
    public class GetAdvertisementsBase : RequestList
    {
    }
}

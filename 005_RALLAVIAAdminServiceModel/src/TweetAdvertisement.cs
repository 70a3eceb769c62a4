using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// Returns nothing, so a caller gets no result to check.
    /// </summary>
    public class TweetAdvertisement : IReturnVoid
    {
        /// <summary>
        /// Id van het advertentie
        /// </summary>
        public int IdAdvertisement { get; set; }
    }

}

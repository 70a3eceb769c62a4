// Stand-in for Plugin.StoreReview (not served here). There is no store: a review request is
// only recorded, for the host to show or check.
namespace Plugin.StoreReview
{
    public interface IStoreReview
    {
        Task RequestReview(bool testMode);
    }

    public static class CrossStoreReview
    {
        public static IStoreReview Current { get; set; } = new StoreReviewImplementation();
    }

    public class StoreReviewImplementation : IStoreReview
    {
        /// <summary>
        /// Raised on each request, with the test-mode flag the app passed.
        /// </summary>
        public static event Action<bool> Requested;

        /// <summary>
        /// How many reviews were requested since start.
        /// </summary>
        public static int RequestCount { get; private set; }

        public Task RequestReview(bool testMode)
        {
            RequestCount++;
            Requested?.Invoke(testMode);
            return Task.CompletedTask;
        }
    }
}

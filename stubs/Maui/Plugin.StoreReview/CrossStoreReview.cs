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
        public static IStoreReview Current { get; } = new StoreReviewImplementation();
    }

    public class StoreReviewImplementation : IStoreReview
    {
        /// <summary>
        /// Raised on each request, with the test-mode flag the app passed.
        /// </summary>
        public static event Action<bool> Requested;

        public Task RequestReview(bool testMode)
        {
            Requested?.Invoke(testMode);
            return Task.CompletedTask;
        }
    }
}

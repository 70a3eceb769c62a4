using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// Feedback of the signed-in user on someone's dive log, named by the log's reference
    /// (IDiveLogRepository.AddFeedbackAsync on the server).
    /// </summary>
    [Route("/divelogs/{Reference}/feedback", "POST", Summary = "Give feedback on a dive log")]
    public class DiveLogFeedbackRequest : IReturn<DiveLogFeedback>
    {
        public string Reference { get; set; }
        public string Text { get; set; }
    }
}

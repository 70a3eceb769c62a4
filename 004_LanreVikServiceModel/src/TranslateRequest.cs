/*
 * POST request carrying Text plus source and target ISO codes, answered by a TranslateResponse
 * that holds one Text string.
 */
using ServiceStack;

namespace LanreVik.ServiceModel
{
    [Route("/translation/text", "POST")]
    public class TranslateRequest : IReturn<TranslateResponse>
    {
        public string ISOFrom { get; set; }
        public string ISOTo { get; set; }
        public string Text { get; set; }
    }

    public class TranslateResponse
    {
        public string Text { get; set; }
    }
}

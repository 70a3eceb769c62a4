/*
 * POST request that is itself a NewsLetter, so the newsletter's fields arrive flat in the body.
 * NewsLetterValidator targets this type. The response returns one NewsLetter and a ResponseStatus.
 */
using ServiceStack;
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletter/save", "POST", Summary = "Nieuwsbrief opslaan")]
    public class SaveNewsLetter : NewsLetter, IReturn<SaveNewsLetterResponse>
    {
    }

    public class SaveNewsLetterResponse : IHasResponseStatus
    {
        public NewsLetter NewsLetter { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}

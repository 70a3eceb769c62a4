/*
 * Two POST requests for newsletter images. The save request carries Id, SequenceNumber, the
 * newsletter id and the advertisement image id, and replies with the NewsLetterImage on top of the
 * ResponseBase fields. The delete request takes only Id and returns no body.
 */
using ServiceStack;
using ServiceStack.FluentValidation;
using Obdalor.Common;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletterimage/save", "POST")]
    public class SaveNewsLetterImageRequest : IReturn<SaveNewsLetterImageResponse>
    {
        /// <summary>
        /// Like the other int fields here, it stays 0 when it is omitted from the request.
        /// </summary>
        public int Id { get; set; }
        public int SequenceNumber { get; set; }

        public int IdNewsLetter { get; set; }

        public int IdAdvertisementImage { get; set; }
    }

    [Route("/newsletterimage/delete", "POST")]
    public class DeleteNewsLetterImageRequest : IReturnVoid
    {
        public int Id { get; set; }
    }

    public class SaveNewsLetterImageResponse : ResponseBase
    {
        public NewsLetterImage NewsLetterImage { get; set; }
    }

}

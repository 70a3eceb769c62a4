/*
 * One callback event instance, with its event name and payload, creation and processing times,
 * status and error text, and the callback url fields repeated alongside.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using System;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CallbackInstance : IHasId<int>
    {
        public int Id { get; set; }

        public int IDCallback { get; set; }

        public string EventName { get; set; }

        public string Payload { get; set; }

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Nullable, so null means no processing time is recorded.
        /// </summary>
        public DateTime? DateProcessed { get; set; }

        /// <summary>
        /// Plain int status whose possible values are not defined in this class.
        /// </summary>
        public int Status { get; set; }

        public string ErrorMessage { get; set; }

        public int IDCallbackUrl { get; set; }

        public string ObjectType { get; set; }

        public int ObjectId { get; set; }

        public int IdCompany { get; set; }

        public string Url { get; set; }
    }
}

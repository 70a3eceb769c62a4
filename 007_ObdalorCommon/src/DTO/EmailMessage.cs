/*
 * Older flat message shape that holds one recipient, one Bcc, sender and return address as
 * separate strings, and is marked obsolete in favour of Email.
 */
using System.Collections.Generic;

namespace Obdalor.Common.DTO
{
    [System.Obsolete("Please use Email instead")]
    public class EmailMessage
    {
        /// <summary>
        /// Only Attachments starts as an empty list, so callers can add to it at once; every string
        /// property stays null until set.
        /// </summary>
        public EmailMessage()
        {
            Attachments = new List<string>();
        }

        public string Subject { get; set; }

        public string BodyHtml { get; set; }

        public string BodyPlainText { get; set; }

        public string ToEmail { get; set; }

        public string ToName { get; set; }

        public string BccEmail { get; set; }

        public string BccName { get; set; }

        public string FromEmail { get; set; }

        public string FromName { get; set; }

        public string ReturnEmail { get; set; }

        public List<string> Attachments { get; set; }
    }
}

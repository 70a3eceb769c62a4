/*
 * Message record with a reference, sender profile, kind, text, sent time and state. AdditionalData
 * is typed as object, so its shape is not fixed by this class.
 */
using System;

namespace LanreVik.ServiceModel.DTO
{
    public class Message
    {
        public string Reference { get; set; }

        public ProfileSmall Sender { get; set; }

        public MessageKind Kind { get; set; }

        public string Text { get; set; }

        public object AdditionalData { get; set; }

        public DateTime Sent { get; set; }

        public MessageState State { get; set; }
    }
}

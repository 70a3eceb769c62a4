/*
 * Plain data shape for an outgoing message, which IEmailSender.Send accepts: sender, reply-to
 * address, To and Bcc recipient lists, subject, HTML body and attachment strings.
 */
using System.Collections.Generic;

namespace Obdalor.Common.DTO;

public class Email
{
    public class EmailAddress
    {
        public EmailAddress() { }
        public EmailAddress(string email, string name)
        {
            Email = email;
            Name = name;
        }
        public string Email { get; set; }
        public string Name { get; set; }
    }

    public string Subject { get; set; }
    public string Html { get; set; }
    public EmailAddress From { get; set; }
    public EmailAddress Reply { get; set; }
    /// <summary>
    /// To, Bcc and Attachments start null, so callers must assign them before adding entries.
    /// </summary>
    public List<EmailAddress> To { get; set; }
    public List<EmailAddress> Bcc { get; set; }
    public List<string> Attachments { get; set; }
}

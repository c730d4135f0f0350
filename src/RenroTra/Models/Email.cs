/*
 * Holds the recipient address, subject and body of an email message.
 */
namespace RenroTra.Models
{
    public class Email
    {
        public string ToAddress { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
    }
}

/*
 * Sends e-mail asynchronously, taking the recipient, subject and body as strings.
 */
using System.Threading.Tasks;

namespace Mobile.Domain.Services.Email
{
    public interface ISendEmailService
    {
        Task SendEmailAsync(string recipient, string subject, string body);
    }
}

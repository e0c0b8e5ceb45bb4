/*
 * Declares asynchronous parsing of an attachment URI string into an IBackStackConfiguration, with
 * no cancellation token.
 */
using System.Threading.Tasks;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Chat.Attachments
{
    public interface ISharedAttachmentUriParser
    {
        Task<IBackStackConfiguration> ParseAsync(string attachmentUri);
    }
}

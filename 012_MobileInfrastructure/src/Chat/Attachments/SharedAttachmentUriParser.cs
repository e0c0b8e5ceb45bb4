using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Chat.Attachments;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Chat.Attachments
{
    /// <summary>
    /// A file shared to the app opens the chat with that file as the app's parameter. A link that
    /// names no readable file gives null, so the next parser is tried.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ISharedAttachmentUriParser))]
    public class SharedAttachmentUriParser : ISharedAttachmentUriParser
    {
        private readonly Lazy<IMultiAppBackStackService> _multiAppBackStackService;
        private readonly Lazy<ISharedAttachmentReader> _sharedAttachmentReader;

        public SharedAttachmentUriParser(Lazy<ISharedAttachmentReader> sharedAttachmentReader,
            Lazy<IMultiAppBackStackService> multiAppBackStackService)
        {
            _sharedAttachmentReader = sharedAttachmentReader;
            _multiAppBackStackService = multiAppBackStackService;
        }

        public async Task<IBackStackConfiguration> ParseAsync(string attachmentUri)
        {
            if (!Uri.TryCreate(attachmentUri, UriKind.Absolute, out var uri) ||
                (uri.Scheme != "content" && uri.Scheme != Uri.UriSchemeFile))
            {
                return null;
            }

            var file = _sharedAttachmentReader.Value.GetFile(attachmentUri);
            if (file == null)
            {
                return null;
            }

            return await _multiAppBackStackService.Value.GetBackStack(AppKind.Chat, file, PublicCancellationToken.None);
        }
    }
}

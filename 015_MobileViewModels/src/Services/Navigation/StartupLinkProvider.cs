/*
 * Holds a link received at startup until the CId communicator is ready. TryToSetLink stores the
 * link only while the communicator is not ready, and ignores it once it is. Readers take Link and
 * call ResetLink to clear it.
 */
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Services.Navigation
{
    [Export(typeof(IStartupLinkProvider))]
    public sealed class StartupLinkProvider : IStartupLinkProvider
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(StartupLinkProvider));

        private readonly ICIdCommunicator _cIdCommunicator;

        public StartupLinkProvider(ICIdCommunicator cIdCommunicator)
        {
            _cIdCommunicator = cIdCommunicator;
        }

        public void TryToSetLink(string? link)
        {
            // Once the communicator is ready, incoming links are only logged and never stored.
            if (_cIdCommunicator.IsReady)
            {
                _logger.Info("Cid communicator is ready. Skip link " + link);
                return;
            }
            
            _logger.Info("Save link " + link);
            // A null link overwrites any stored link. For example, TryToSetLink("a") followed by
            // TryToSetLink(null) leaves Link null.
            Link = link;
        }

        public void ResetLink()
        {
            _logger.Info(nameof(ResetLink));
            Link = null;
        }

        public string? Link { get; private set; }
    }
}

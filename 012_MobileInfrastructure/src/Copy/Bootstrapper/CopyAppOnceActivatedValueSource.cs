/*
 * Binds the app-once-activated value source to AppKind.Copy. It passes that kind and the current
 * app service to AppOnceActivatedValueSourceBase, which supplies all the behaviour.
 */
using Core.Container;
using Mobile.Domain.Services.Apps;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps.ValueSources;

namespace Mobile.Infrastructure.Copy.Bootstrapper {
    [Export(typeof(ICopyAppOnceActivatedValueSource))]
    public class CopyAppOnceActivatedValueSource : AppOnceActivatedValueSourceBase, ICopyAppOnceActivatedValueSource {
        public CopyAppOnceActivatedValueSource(ICurrentAppService currentAppService) : base(AppKind.Copy, currentAppService) {
        }
    }
}

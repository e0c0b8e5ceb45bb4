/*
 * Reports whether any view has been shown yet. The first ViewShown event sets IsShown, raises
 * IsShownChanged once and detaches the handler, so later views change nothing. Dispose detaches it
 * as well, for the case where no view was ever shown.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services
{
    [Export(typeof(IFirstViewShownProvider))]
    public class FirstViewShownProvider : IFirstViewShownProvider, IDisposable
    {
        private readonly IUIThreadViewShownEventSource _viewShownEventSource;

        public FirstViewShownProvider(IUIThreadViewShownEventSource viewShownEventSource)
        {
            _viewShownEventSource = viewShownEventSource;
            _viewShownEventSource.ViewShown += OnViewShown;
        }

        public event Action? IsShownChanged;

        public bool IsShown { get; private set; }

        private void OnViewShown()
        {
            IsShown = true;
            IsShownChanged.Raise();

            _viewShownEventSource.ViewShown -= OnViewShown;
        }

        public void Dispose()
        {
            _viewShownEventSource.ViewShown -= OnViewShown;
        }
    }
}

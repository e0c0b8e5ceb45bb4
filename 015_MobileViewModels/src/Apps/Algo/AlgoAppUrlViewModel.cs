/*
 * Holds the address shown by the algo app's web view and keeps it in step with the algo address
 * service. The constructor subscribes to the service's readiness and also checks it once.
 * SetBaseUrl and InitializeAsync both go through LoadOwnUrl, which asks listeners to reset history
 * before it changes CurrentUrl. The readiness handler only fills in an empty address.
 * IsUrlWithAlgorithmSet records which of the two addresses was loaded last.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Configurations;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.Algo
{
    /// <summary>
    /// Takes its addresses from the account server's algo address service. The base address is set
    /// as soon as the service is ready, unless an address was set before.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(IAlgoAppUrlViewModel))]
    public class AlgoAppUrlViewModel : ViewModel, IAlgoAppUrlViewModel
    {
        private readonly ICIdAlgoUrlService _algoUrlService;
        private string _currentUrl;
        private bool _isUrlWithAlgorithmSet;

        public AlgoAppUrlViewModel(ICIdAlgoUrlService algoUrlService)
        {
            _algoUrlService = algoUrlService;
            _algoUrlService.IsReadyChanged += OnAlgoUrlServiceIsReadyChanged;
            // Called once by hand because the service may already be ready, and in that case
            // IsReadyChanged would not fire.
            OnAlgoUrlServiceIsReadyChanged();
        }

        public string CurrentUrl
        {
            get => _currentUrl;
            set
            {
                // Assigning the same address raises nothing, so CurrentUrlChanged fires only on a
                // real change.
                if (_currentUrl == value)
                    return;

                _currentUrl = value;
                RaisePropertyChanged(nameof(CurrentUrl));
                CurrentUrlChanged?.Invoke(value);
            }
        }

        public bool IsUrlWithAlgorithmSet
        {
            get => _isUrlWithAlgorithmSet;
            private set => SetProperty(ref _isUrlWithAlgorithmSet, value);
        }

        public event Action<string> CurrentUrlChanged;

        public event Action HistoryResetRequested;

        public void SetBaseUrl()
        {
            var result = _algoUrlService.GetAlgoBaseUrl();
            if (!result.Succeed)
                return;

            IsUrlWithAlgorithmSet = false;
            LoadOwnUrl(result.Url);
        }

        public async Task InitializeAsync(long algorithmId, IPublicCancellationToken cancellationToken)
        {
            // The algorithm address is requested only after the service is ready. Cancellation is
            // checked again after the lookup, so a cancelled load never replaces the address.
            await AsyncReadySubscription.WaitForReady(_algoUrlService, cancellationToken.SystemThreadingToken);

            var result = _algoUrlService.GetAlgoBaseUrlWithAlgoId(algorithmId);
            if (!result.Succeed || cancellationToken.IsCanceled)
                return;

            IsUrlWithAlgorithmSet = true;
            LoadOwnUrl(result.Url);
        }

        private void LoadOwnUrl(string url)
        {
            // History is reset first. If url equals the current address, the setter returns early,
            // so listeners see the reset but no CurrentUrlChanged.
            HistoryResetRequested?.Invoke();
            CurrentUrl = url;
        }

        private void OnAlgoUrlServiceIsReadyChanged()
        {
            // Skips when an address is already set, so an address already loaded is not
            // overwritten when readiness flips again.
            if (!_algoUrlService.IsReady || !string.IsNullOrEmpty(_currentUrl))
                return;

            var result = _algoUrlService.GetAlgoBaseUrl();
            if (result.Succeed)
                CurrentUrl = result.Url;
        }

        public override void Dispose()
        {
            _algoUrlService.IsReadyChanged -= OnAlgoUrlServiceIsReadyChanged;
            base.Dispose();
        }
    }
}

/*
 * Turns the blotter error code from the error daemon into a localized message. The message is a
 * calculated field that is recomputed whenever the code's value source is invalidated or the
 * current culture changes. The code value source itself is exposed, so other view models can read
 * it and subscribe to its invalidation.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Localization;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.Blotter
{
    [Export(InstanceKind.Singleton, typeof(IBlotterErrorViewModel))]
    public class BlotterErrorViewModel : ViewModel, IBlotterErrorViewModel, ICurrentCultureChangedListener
    {
        private readonly ICurrentCultureService _currentCultureService;
        private readonly ICalculatedField<string?> _errorMessageField;

        public BlotterErrorViewModel(IBlotterErrorDaemon blotterErrorDaemon, ICurrentCultureService currentCultureService)
        {
            _currentCultureService = currentCultureService;
            ErrorCodeValueSource = blotterErrorDaemon.ErrorCodeValueSource;
            ErrorCodeValueSource.Invalidated += OnErrorCodeInvalidated;
            _errorMessageField = this.CreateCalculatedField(nameof(ErrorMessage), GetErrorMessage);
            _currentCultureService.CurrentCultureChangedEvent.AddListener(this, true);
        }

        public IValueSource<int?> ErrorCodeValueSource { get; }

        public string? ErrorMessage => _errorMessageField.Value;

        public void OnCurrentCultureChanged()
        {
            _errorMessageField.Refresh();
        }

        private void OnErrorCodeInvalidated() => _errorMessageField.Refresh();

        private string? GetErrorMessage()
        {
            // A null code yields a null message. Otherwise the code fills placeholder 0 of the
            // localized unavailable-error string, so code 7 gives that string with 7 in place of
            // the placeholder.
            int? errorCode = ErrorCodeValueSource.Value;

            if (errorCode == null)
                return null;
            return
                string.Format(
                    MobileStrings.BlotterIsTemporarilyUnavailableErrorCode_0,
                    ErrorCodeValueSource.Value
                );
        }

        public override void Dispose()
        {
            // Both subscriptions are removed before base disposal, so neither a code change nor a
            // culture change can refresh the message afterwards.
            ErrorCodeValueSource.Invalidated -= OnErrorCodeInvalidated;
            _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
            base.Dispose();
        }
    }
}

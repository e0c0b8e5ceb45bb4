using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Settings.QuickTrade.Validation;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    /// <summary>
    /// Edits the stored quick-trade take profit. Values are written straight to the settings
    /// service, so they are kept without a separate save step.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(IQuickTradeLanmeTorViewModel))]
    public sealed class QuickTradeLanmeTorViewModel : ViewModelWithValidation, IQuickTradeLanmeTorViewModel
    {
        private readonly IQuickTradeLanmeTorSettingsService _settingsService;

        public QuickTradeLanmeTorViewModel(IQuickTradeLanmeTorSettingsService settingsService,
            IQuickTradeLanmeTorViewModelValidator validator,
            IValidationAdapterFactory validationAdapterFactory)
            : base(validator, validationAdapterFactory)
        {
            _settingsService = settingsService;
        }

        public bool IsEnabled
        {
            get => _settingsService.IsEnabled;
            set
            {
                if (_settingsService.IsEnabled == value)
                {
                    return;
                }

                _settingsService.IsEnabled = value;
                RaisePropertyChanged();
            }
        }

        public decimal PipsValue
        {
            get => _settingsService.Pips;
            set
            {
                if (_settingsService.Pips == value)
                {
                    return;
                }

                _settingsService.Pips = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// No bounds here; the validator reports values out of range.
        /// </summary>
        public decimal? MaxPipsValue => null;

        public decimal? MinPipsValue => null;

        /// <summary>
        /// The value a new memento starts with.
        /// </summary>
        public decimal PipsDefaultValue { get; } = new QuickTradeLanmeTorMemento().Pips;

        /// <summary>
        /// Quick-trade settings belong to no symbol, so there are no digits; the control then uses
        /// its own default.
        /// </summary>
        public IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel => null;
    }
}

/*
 * Edits the profit amount of a risk/reward drawing and shows what that amount comes to in the
 * deposit currency. The typed value lives in a thread-safe field. Its change callback validates
 * the value, writes it to the drawing only when there are no errors, and then rebuilds the
 * estimate text. The estimate is also rebuilt when any of these change: the drawing's profit type,
 * the account's calculated info, the readiness of the deposit asset, or the Value of the size or
 * price row. The drawing's own profit changes are copied back into Value. Dispose must run to
 * detach all six handlers.
 */
using System.ComponentModel;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// The profit value of a risk/reward drawing (money, or a percentage of equity or balance) with
    /// its estimate in the deposit currency. A valid edit is written to the drawing; the estimate
    /// follows the account and the size and entry price rows.
    /// </summary>
    public sealed class RiskRewardCalculationValuesParameterViewModel : ViewModelWithValidation, INamedParameterViewModel
    {
        private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly IMainThreadRiskRewardDrawing _drawing;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly IRiskRewardPriceParameterViewModel _priceParameterViewModel;
        private readonly IRiskRewardValueCalculationService _riskRewardValueCalculationService;
        private readonly IRiskRewardSizeParameterViewModel _sizeParameterViewModel;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
        /// <summary>
        /// Holds the formatted estimate, which stays empty while account or deposit data is
        /// missing.
        /// </summary>
        private readonly IThreadSafeField<string> _estimatedValueText;
        private readonly IThreadSafeField<decimal> _value;

        public RiskRewardCalculationValuesParameterViewModel(IMainThreadRiskRewardDrawing drawing,
            IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            IDepositAssetProvider depositAssetProvider,
            IMoneyFormatter moneyFormatter,
            IRiskRewardCalculationValuesParameterViewModelValidator validator,
            IValidationAdapterFactory validationAdapterFactory,
            IRiskRewardValueCalculationService riskRewardValueCalculationService,
            IRiskRewardSizeParameterViewModel sizeParameterViewModel,
            IRiskRewardPriceParameterViewModel priceParameterViewModel)
            : base(validator, validationAdapterFactory, ValidationMode.OnPropertyChanged)
        {
            _drawing = drawing;
            _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _depositAssetProvider = depositAssetProvider;
            _moneyFormatter = moneyFormatter;
            _riskRewardValueCalculationService = riskRewardValueCalculationService;
            _sizeParameterViewModel = sizeParameterViewModel;
            _priceParameterViewModel = priceParameterViewModel;

            // The field starts from the drawing's stored profit, and later edits go through
            // OnValueChanged.
            _value = ThreadSafeFields.CreateMutable(this, drawing.ProfitValue, OnValueChanged);
            // This is created after _value because the calculation reads from this view model's
            // dependencies, all of which are assigned above.
            _estimatedValueText = ThreadSafeFields.CreateMutable(this, CalculateEstimatedValueText());

            _drawing.ProfitChanged += OnProfitChanged;
            _drawing.ProfitTypeChanged += OnProfitTypeChanged;
            // The estimate depends on balance and equity, so it is recomputed on each account
            // update and whenever the deposit asset becomes ready or stops being ready.
            _accountCalculatedInfoProvider.Updated += RefreshEstimatedValue;
            _depositAssetProvider.IsReadyChanged += RefreshEstimatedValue;
            // The size and price rows are observed through PropertyChanged, and OnRowChanged
            // filters the notices down to their Value property.
            _sizeParameterViewModel.PropertyChanged += OnRowChanged;
            _priceParameterViewModel.PropertyChanged += OnRowChanged;
        }

        public string Name => MobileStrings.Amount;

        /// <summary>
        /// This is read straight from the drawing, so it has no field, and OnProfitTypeChanged
        /// announces its change by hand.
        /// </summary>
        public RiskRewardProfitType ProfitType => _drawing.ProfitType;

        public decimal Value
        {
            get => _value.Get();
            set => _value.Set(value);
        }

        public string EstimatedValueText
        {
            get => _estimatedValueText.Get();
            private set => _estimatedValueText.Set(value);
        }

        private void OnValueChanged(decimal value)
        {
            // The validation that the change posts runs later, so the errors are refreshed before HasErrors is read.
            RefreshErrors();
            // An invalid value, such as 0, or 150 as a percentage, stays only in the field, and
            // the drawing keeps its last valid value.
            if (!HasErrors)
            {
                _drawing.ProfitValue = value;
            }

            // The estimate is recomputed even when nothing was written, so the text always follows
            // the drawing's current amount.
            RefreshEstimatedValue();
        }

        /// <summary>
        /// The drawing's value becomes the shown value; through OnValueChanged it is revalidated
        /// and the estimate is recomputed.
        /// </summary>
        private void OnProfitChanged(IMainThreadRiskRewardDrawing _) => Value = _drawing.ProfitValue;

        private void OnProfitTypeChanged(IMainThreadRiskRewardDrawing _)
        {
            // Errors are refreshed because the limit of 100 depends on the type; for example, 150
            // turns valid when the type switches to cash.
            RaisePropertyChanged(nameof(ProfitType));
            RefreshErrors();
            RefreshEstimatedValue();
        }

        private void OnRowChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes of the size or price row affect the estimate, and other property
            // notices from those rows are ignored.
            if (e.PropertyName == nameof(IValueStepSizeParameterViewModel.Value))
            {
                RefreshEstimatedValue();
            }
        }

        private void RefreshEstimatedValue() => EstimatedValueText = CalculateEstimatedValueText();

        /// <summary>
        /// Empty until the balance and the deposit asset are known.
        /// </summary>
        private string CalculateEstimatedValueText()
        {
            // The balance needs the account info, and the currency name needs a deposit asset that
            // is ready and not null; if either is missing, the result is an empty string rather
            // than a partial text.
            if (!_tradingAccountInfoRepository.IsReady || !_depositAssetProvider.IsReady || _depositAssetProvider.DepositAsset == null)
            {
                return string.Empty;
            }

            // This uses the drawing's stored ProfitValue, not Value, so while the typed value is
            // invalid the estimate still shows the last valid amount.
            var estimated = _riskRewardValueCalculationService.GetEstimatedValue(
                _tradingAccountInfoRepository.TradingAccountInfo.Balance,
                _accountCalculatedInfoProvider.Equity,
                _drawing.ProfitType,
                _drawing.ProfitValue);

            // A null estimate from the service is also shown as empty text.
            return estimated == null
                ? string.Empty
                : _moneyFormatter.Format(estimated.Value, true, _depositAssetProvider.DepositAsset.DisplayName);
        }

        public override void Dispose()
        {
            // Handlers are removed from the drawing, the providers and the sibling rows before the
            // fields are disposed, so no callback reaches a disposed field.
            _drawing.ProfitChanged -= OnProfitChanged;
            _drawing.ProfitTypeChanged -= OnProfitTypeChanged;
            _accountCalculatedInfoProvider.Updated -= RefreshEstimatedValue;
            _depositAssetProvider.IsReadyChanged -= RefreshEstimatedValue;
            _sizeParameterViewModel.PropertyChanged -= OnRowChanged;
            _priceParameterViewModel.PropertyChanged -= OnRowChanged;
            _value.Dispose();
            _estimatedValueText.Dispose();
            base.Dispose();
        }
    }
}

/*
 * Builds four display strings for a bonuses page: the total bonus (broker plus partner), the
 * active bonus, the conversion ratio and the converted (realized) amount. Each string is a
 * calculated field bound to its property name and refreshed by the event of its own data source. A
 * change in deposit asset readiness refreshes all four, because three of the amounts are formatted
 * with the asset's name and digits. The constructor asserts it runs on the main thread, and
 * Dispose detaches every handler before the base disposal.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Bonuses;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    [Export(InstanceKind.Instance, typeof(IBonusesPageViewModel))]
    public class BonusesPageViewModel : ViewModel, IBonusesPageViewModel
    {
        /// <summary>
        /// Fallback precision that GetDepositAssetDigits returns while the deposit asset provider
        /// is not ready.
        /// </summary>
        private const int DefaultDigitsCount = 2;

        private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
        private readonly ICalculatedField<string> _activeBonusField;
        private readonly ICalculatedField<string> _convertedField;
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly ICalculatedField<string> _ratioField;
        private readonly IRealizedBonusProvider _realizedBonusProvider;
        private readonly ICalculatedField<string> _totalBonusField;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public BonusesPageViewModel(
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            IMoneyFormatter moneyFormatter,
            IDepositAssetProvider depositAssetProvider,
            IRealizedBonusProvider realizedBonusProvider
        )
        {
            ThreadAssert.IsMain();

            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
            _moneyFormatter = moneyFormatter;
            _depositAssetProvider = depositAssetProvider;
            _realizedBonusProvider = realizedBonusProvider;

            // The fields are created before any event is subscribed, so every Refresh handler
            // already has a field to act on.
            _totalBonusField =
                CalculatedFields.CreateCalculatedField(this, nameof(TotalBonus), CalculateTotalBonus);
            _activeBonusField =
                CalculatedFields.CreateCalculatedField(this, nameof(ActiveBonus), CalculateActiveBonus);
            _ratioField = CalculatedFields.CreateCalculatedField(this, nameof(Ratio), CalculateRatio);
            _convertedField = CalculatedFields.CreateCalculatedField(this, nameof(Converted), CalculateConverted);

            _accountCalculatedInfoProvider.Updated += RefreshActiveBonus;
            // The same TradingAccountInfo.Updated event drives both TotalBonus and Ratio, because
            // both are calculated from the trading account info.
            _tradingAccountInfoRepository.TradingAccountInfo.Updated += RefreshTotalBonus;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated += RefreshRatio;

            _realizedBonusProvider.RealizedBonusChanged += RefreshConverted;

            _depositAssetProvider.IsReadyChanged += OnDepositAssetProviderIsReadyChanged;
        }

        /// <summary>
        /// Null while the provider is not ready. FormatWithDepositAsset relies on this null to
        /// return no text.
        /// </summary>
        private string? DepositAssetNameOrNull =>
            _depositAssetProvider.IsReady ? _depositAssetProvider.DepositAsset.DisplayName : null;

        private ITradingAccountInfo TradingAccountInfo => _tradingAccountInfoRepository.TradingAccountInfo;
        public string? TotalBonus => _totalBonusField.Value;
        public string? ActiveBonus => _activeBonusField.Value;
        public string? Ratio => _ratioField.Value;
        public string? Converted => _convertedField.Value;

        private int GetDepositAssetDigits()
        {
            if (!_depositAssetProvider.IsReady)
            {
                return DefaultDigitsCount;
            }

            return _depositAssetProvider.DepositAsset.Info.Digits;
        }

        /// <summary>
        /// A zero conversion rate yields the not-convertible text. Balance conversion shows the
        /// rate as a short forex volume prefixed with "$ ". LotsFixed inserts the raw rate. Any
        /// other conversion type throws ArgumentOutOfRangeException.
        /// </summary>
        private string CalculateRatio()
        {
            var bonusConversionRate = TradingAccountInfo.BonusConversionRate;

            if (bonusConversionRate == decimal.Zero)
            {
                return MobileStrings.BonusTransactions_BonusIsNotConvertible;
            }

            switch (TradingAccountInfo.BonusConversionType)
            {
                case BonusConversionType.Balance:
                    var balanceShort = SizeFormatHelper.GetForexShortVolume(bonusConversionRate);
                    return string.Format(MobileStrings.BonusesTabViewModel_Ratio_0, "$ " + balanceShort);

                case BonusConversionType.LotsFixed:
                    return string.Format(MobileStrings.BonusesTabViewModel_LotsRatio_0, bonusConversionRate);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Refreshes all four fields. Ratio does not read the deposit asset, but it is refreshed
        /// here as well.
        /// </summary>
        private void OnDepositAssetProviderIsReadyChanged()
        {
            RefreshTotalBonus();
            RefreshActiveBonus();
            RefreshConverted();
            _ratioField.Refresh();
        }

        private void RefreshConverted()
        {
            _convertedField.Refresh();
        }

        private void RefreshTotalBonus()
        {
            _totalBonusField.Refresh();
        }

        private void RefreshRatio()
        {
            _ratioField.Refresh();
        }

        private void RefreshActiveBonus()
        {
            _activeBonusField.Refresh();
        }

        /// <summary>
        /// Returns null until the deposit asset is ready, so TotalBonus, ActiveBonus and Converted
        /// stay null until then. When it is ready, the asset's display name and digit count are
        /// passed to the money formatter.
        /// </summary>
        private string? FormatWithDepositAsset(decimal bonusAmount)
        {
            if (DepositAssetNameOrNull != null)
            {
                return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
                    bonusAmount,
                    DepositAssetNameOrNull,
                    GetDepositAssetDigits()
                );
            }

            return null;
        }

        private string? CalculateActiveBonus()
        {
            return FormatWithDepositAsset(_accountCalculatedInfoProvider.ActiveBonus);
        }

        /// <summary>
        /// A missing broker or partner bonus counts as zero. For example, a broker bonus of 100
        /// with a partner bonus of null formats 100.
        /// </summary>
        private string? CalculateTotalBonus()
        {
            return FormatWithDepositAsset(
                TradingAccountInfo.BonusFromBroker.GetValueOrDefault() +
                TradingAccountInfo.BonusFromPartner.GetValueOrDefault()
            );
        }

        private string? CalculateConverted()
        {
            // The realized bonus is recalculated through the provider on every refresh rather than
            // cached here.
            return FormatWithDepositAsset(_realizedBonusProvider.CalculateRealizedBonus());
        }

        /// <summary>
        /// Unsubscribes the same handlers the constructor attached, including both handlers on
        /// TradingAccountInfo.Updated, before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            _accountCalculatedInfoProvider.Updated -= RefreshActiveBonus;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated -= RefreshTotalBonus;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated -= RefreshRatio;

            _realizedBonusProvider.RealizedBonusChanged -= RefreshConverted;

            _depositAssetProvider.IsReadyChanged -= OnDepositAssetProviderIsReadyChanged;
            base.Dispose();
        }
    }
}

/*
 * Builds the size and cost rows of a symbol's information list: lot size, commission with its
 * minimum and the currency conversion fee, and the minimum and maximum trade size shown as stakes,
 * volume or quantity. Which rows appear depends on configuration flags, the account's fake spread
 * betting flag and the asset class trading mode. Every row holds constant strings captured at
 * build time, so the list is rebuilt through UpdateProperties when this symbol's asset class
 * changes trading mode, when the minimum commission asset becomes ready, or when the deposit asset
 * name gains characters. Dispose removes these subscriptions.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Assets;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Symbols.Info.Providers.Size
{
    [Export(InstanceKind.SingleInstancePerObject, typeof(ISymbolSizePropertiesProvider), typeof(ITradingModeChangedListener))]
    public class SymbolSizePropertiesProvider : SymbolPropertiesProviderBase,
        ISymbolSizePropertiesProvider,
        ITradingModeChangedListener
    {
        /// <summary>
        /// Value text used whenever the base commission is zero, whatever the commission type.
        /// </summary>
        private const string Zero = "0";
        /// <summary>
        /// Number of decimal places for the commission types that are formatted in USD.
        /// </summary>
        private const int UsdDigits = 2;
        private readonly IAssetClassSettings _assetClassSettings;
        private readonly ISymbolSizePropertiesConfiguration _configuration;
        private readonly IDepositAssetNameEagerValueSource _depositAssetNameEagerValueSource;
        /// <summary>
        /// This is created, and so non-null, only when commission rows are visible; the branch that
        /// reads it also runs only under that flag.
        /// </summary>
        private readonly IMinCommissionAssetProvider? _minCommissionAssetProvider;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly IStakeFormatter _stakeFormatter;
        private readonly ISymbolPropertyViewModelFactory _symbolPropertyViewModelFactory;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public SymbolSizePropertiesProvider(ISymbolContext symbolContext,
            IAssetClassSettingsService assetClassSettingsService,
            IMinCommissionAssetProviderFactory minCommissionAssetProviderFactory,
            ISymbolPropertyViewModelFactory symbolPropertyViewModelFactory,
            ISymbolSizePropertiesConfiguration configuration,
            IDepositAssetNameEagerValueSource depositAssetNameEagerValueSource,
            IStakeFormatter stakeFormatter,
            IMoneyFormatter moneyFormatter,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            ICurrentCultureService currentCultureService) : base(symbolContext, currentCultureService)
        {
            _symbolPropertyViewModelFactory = symbolPropertyViewModelFactory;
            _configuration = configuration;
            _stakeFormatter = stakeFormatter;
            _moneyFormatter = moneyFormatter;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _depositAssetNameEagerValueSource = depositAssetNameEagerValueSource;

            // The provider is created only here, so it stays null when commissions are hidden. Its
            // IsReadyChanged event triggers a rebuild, which replaces the Loading placeholder with
            // the formatted minimum.
            if (_configuration.IsCommissionVisible)
            {
                _minCommissionAssetProvider = minCommissionAssetProviderFactory.Create(SymbolContext);
                _minCommissionAssetProvider.IsReadyChanged += OnMinCommissionAssetProviderIsReadyChanged;
            }

            // Assigned before the UpdateProperties call below, because CreateProperties reads
            // TradingMode from these settings.
            _assetClassSettings = assetClassSettingsService.GetSettings(SymbolModel.AssetClass);
            _assetClassSettings.TradingModeChangedEvent.AddListener(this, true);

            _depositAssetNameEagerValueSource.Invalidated += OnDepositDepositAssetNameInvalidated;

            UpdateProperties();
        }

        public void OnTradingModeChanged(IAssetClass assetClass)
        {
            // Notifications for other asset classes are ignored; only a change for this symbol's
            // asset class rebuilds the rows.
            if (assetClass == SymbolModel.AssetClass)
            {
                UpdateProperties();
            }
        }

        private void OnMinCommissionAssetProviderIsReadyChanged()
        {
            UpdateProperties();
        }

        private void OnDepositDepositAssetNameInvalidated()
        {
            // In stakes mode, a rebuild with an empty deposit asset name would leave out the stake
            // rows, so invalidations that leave the name empty are skipped.
            if (_depositAssetNameEagerValueSource.Value.HasChars())
            {
                UpdateProperties();
            }
        }

        protected override IEnumerable<ISymbolPropertyViewModel> CreateProperties()
        {
            // Lot size is hidden on fake spread betting accounts even when the configuration shows
            // it.
            if (_configuration.IsLotSizeVisible && !IsFakeSpreadBetting())
            {
                yield return CreateSymbolProperty(MobileStrings.SymbolInformation_LotSize,
                    SizeFormatHelper.ConvertToLongVolumeString(SymbolModel.LotSize, SymbolModel));
            }

            if (_configuration.IsCommissionVisible)
            {
                var commissionType = SymbolModel.CommissionType;
                var baseCommission = SymbolModel.BaseCommission;

                // The value and the header branch on the same type and the same zero check. A zero
                // base commission gives the generic Commission header with the value "0".
                var commissionValue = GetCommissionValue(commissionType, baseCommission);

                var commissionHeader = GetCommissionHeader(commissionType, baseCommission);
                yield return CreateSymbolProperty(commissionHeader, commissionValue);

                // A zero minimum commission produces no minimum row at all.
                if (SymbolModel.MinCommission != 0)
                {
                    string minCommissionValue;
                    var minCommissionType = SymbolModel.MinCommissionType;

                    switch (minCommissionType)
                    {
                        case MinCommissionType.Volume:
                            // The amount is shown with the minimum commission asset name but with
                            // the digit count of the asset the provider loaded. Until the provider
                            // is ready the Loading text is shown, and the ready change rebuilds
                            // the list.
                            minCommissionValue = _minCommissionAssetProvider.NotNull().IsReady
                                ? _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
                                    SymbolModel.MinCommission,
                                    SymbolModel.MinCommissionAssetName,
                                    _minCommissionAssetProvider.NotNull().Asset.Info.Digits)
                                : MobileStrings.Loading;

                            yield return CreateSymbolProperty(MobileStrings.Commissions_MinimumCommission,
                                minCommissionValue);
                            break;
                        case MinCommissionType.Money:
                            // The Money minimum uses the quote asset's display name and digits.
                            minCommissionValue = _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
                                SymbolModel.MinCommission,
                                SymbolModel.QuoteAsset.DisplayName,
                                SymbolModel.QuoteAsset.Info.Digits);

                            yield return CreateSymbolProperty(MobileStrings.Commissions_MinimumCommission,
                                minCommissionValue);
                            break;
                        default:
                            // Because this is an iterator, an unknown type throws while the
                            // sequence is being enumerated, not when CreateProperties is called.
                            throw new ArgumentOutOfRangeException(nameof(minCommissionType), minCommissionType,
                                $"Unexpected value: {minCommissionType}");
                    }
                }

                // The conversion fee row appears whenever commissions are visible, even when the
                // base commission is zero.
                yield return CreateSymbolProperty(MobileStrings.CurrencyConversionFee,
                    PercentFormatHelper.PercentToString(SymbolModel.PnlConversionFeeRate));
            }

            // Exactly one of three size pairs is shown. Stakes are used when configured; otherwise
            // volume is shown in Units trading mode and quantity in any other mode. Each maximum
            // row also needs IsMaximumSizeVisible.
            if (_configuration.UseStakes)
            {
                // With no deposit asset name yet, the stake rows are left out. yield break ends
                // the whole sequence, which removes nothing else because no rows follow this
                // block.
                if (string.IsNullOrEmpty(_depositAssetNameEagerValueSource.Value))
                {
                    yield break;
                }

                var stakeConstraints = SymbolModel.StakeConstraints;

                yield return CreateSymbolProperty(_configuration.MinimumTradeSizeTitle,
                    _stakeFormatter.Format(stakeConstraints.Min, _depositAssetNameEagerValueSource.Value));
                if (_configuration.IsMaximumSizeVisible)
                {
                    yield return CreateSymbolProperty(_configuration.MaximumTradeSizeTitle,
                        _stakeFormatter.Format(stakeConstraints.Max, _depositAssetNameEagerValueSource.Value));
                }
            }
            else
            {
                var volumeConstraints = SymbolModel.VolumeConstraints;

                if (_assetClassSettings.TradingMode == AssetClassTradingMode.Units)
                {
                    yield return CreateSymbolProperty(_configuration.MinimumTradeVolumeTitle,
                        SizeFormatHelper.ConvertToLongVolumeString(volumeConstraints.Min, SymbolModel));
                    if (_configuration.IsMaximumSizeVisible)
                    {
                        yield return CreateSymbolProperty(_configuration.MaximumTradeVolumeTitle,
                            SizeFormatHelper.ConvertToLongVolumeString(volumeConstraints.Max, SymbolModel));
                    }
                }
                else
                {
                    // The postfix of the quantity text depends on the fake spread betting flag.
                    yield return CreateSymbolProperty(_configuration.MinimumTradeQuantityTitle,
                        volumeConstraints.MinQuantity.QuantityToStringWithPostfix(IsFakeSpreadBetting()));
                    if (_configuration.IsMaximumSizeVisible)
                    {
                        yield return CreateSymbolProperty(_configuration.MaximumTradeQuantityTitle,
                            volumeConstraints.MaxQuantity.QuantityToStringWithPostfix(IsFakeSpreadBetting()));
                    }
                }
            }
        }

        private bool IsFakeSpreadBetting()
        {
            // Read from the repository on every call rather than cached, so each rebuild sees the
            // account's current flag.
            var tradingAccountInfo = _tradingAccountInfoRepository.TradingAccountInfo;
            return tradingAccountInfo.IsFakeSpreadBetting;
        }

        private string GetCommissionValue(CommissionType commissionType, decimal baseCommission)
        {
            // For example, a baseCommission of 0 returns "0" for any type, including one the
            // switch below would reject.
            if (baseCommission == 0)
            {
                return Zero;
            }

            switch (commissionType)
            {
                // Both types are formatted as USD with two decimals, using the fixed asset name
                // and UsdDigits.
                case CommissionType.PerMillionUsdVolume:
                case CommissionType.MoneyPerLot:
                    return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
                        baseCommission,
                        "USD",
                        UsdDigits);
                case CommissionType.QuoteCurrencyPerLot:
                    return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(
                        baseCommission,
                        SymbolModel.QuoteAsset.DisplayName,
                        SymbolModel.QuoteAsset.Info.Digits);
                case CommissionType.PercentageOfVolume:
                    // N2 follows the current culture, so 0.5 becomes "0.50 %" where '.' is the
                    // decimal separator.
                    return $"{baseCommission:N2} %";
                default:
                    throw new ArgumentOutOfRangeException(nameof(commissionType), commissionType,
                        $"Unexpected commission type: {commissionType}");
            }
        }

        /// <summary>
        /// This is the header counterpart of GetCommissionValue; both switches cover the same four
        /// types, so a new CommissionType needs a case in each. The per-lot types switch to
        /// per-stake headers on fake spread betting accounts, and a zero commission returns before
        /// the switch.
        /// </summary>
        private string GetCommissionHeader(CommissionType commissionType, decimal baseCommission)
        {
            if (baseCommission == 0)
            {
                return MobileStrings.Commission;
            }

            switch (commissionType)
            {
                case CommissionType.PerMillionUsdVolume:
                    return MobileStrings.SymbolInformation_CommissionPerMillionUsdVolume;
                case CommissionType.MoneyPerLot:
                    return IsFakeSpreadBetting()
                        ? MobileStrings.CommissionUsdPerOneStake
                        : MobileStrings.SymbolInformation_CommissionPerLot;
                case CommissionType.PercentageOfVolume:
                    return MobileStrings.SymbolInformation_CommissionPercentageOfVolume;
                case CommissionType.QuoteCurrencyPerLot:
                    return IsFakeSpreadBetting()
                        ? MobileStrings.CommissionQuoteCurrencyPerOneStake
                        : MobileStrings.SymbolInformation_CommissionPerLot;
                default:
                    throw new ArgumentOutOfRangeException(nameof(commissionType), commissionType, null);
            }
        }

        /// <summary>
        /// Wraps both strings in constant sources, so a row never changes by itself; new values
        /// reach the screen only through a rebuild.
        /// </summary>
        private ISymbolPropertyViewModel CreateSymbolProperty(string header, string value)
        {
            var headerValueSource = new ConstantValueSource<string>(header);
            var valueValueSource = new ConstantValueSource<string>(value);

            return _symbolPropertyViewModelFactory.Create(headerValueSource, valueValueSource);
        }

        /// <summary>
        /// Detaches from the settings and the deposit asset name source, which are only listened to
        /// here. It also disposes the minimum commission provider that this class created through
        /// its factory; the null check covers the case where commissions are hidden.
        /// </summary>
        public override void Dispose()
        {
            _assetClassSettings.TradingModeChangedEvent.RemoveListener(this);
            _depositAssetNameEagerValueSource.Invalidated -= OnDepositDepositAssetNameInvalidated;

            if (_minCommissionAssetProvider != null)
            {
                _minCommissionAssetProvider.IsReadyChanged -= OnMinCommissionAssetProviderIsReadyChanged;
                _minCommissionAssetProvider.Dispose();
            }

            base.Dispose();
        }
    }
}

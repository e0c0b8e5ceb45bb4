/*
 * Builds the read-only rows on the symbol overview that show the minimum stop-loss, LanmeTor and
 * guaranteed stop-loss distances and the guaranteed charge, and only for limited-risk trading
 * accounts. When the symbol's distance type is Pips, point values go through the points-to-pips
 * converter and use broker-specific headers. Any other distance type formats the same values as
 * percents and uses MobileStrings headers. Each header and value becomes a ConstantValueSource
 * handed to the property view-model factory, so a row keeps the text it was built with.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Info.Providers;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers
{
	[Export(InstanceKind.AutoResolve, typeof(IStopLossLanmeTorPropertiesProvider))]
	public class MobileStopLossLanmeTorPropertiesProvider : SymbolPropertiesProviderBase, IStopLossLanmeTorPropertiesProvider
	{
		private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
		/// <summary>
		/// Both Lazy dependencies are resolved only on first Value, which happens only for
		/// limited-risk accounts; the converter is needed only in the Pips branch.
		/// </summary>
		private readonly Lazy<IGslDistanceValueSourcesFactory> _gslDistanceValueSourcesFactory;
		private readonly Lazy<IPointsToPipsConverter> _symbolOverviewPointsToPipsConverter;
		private readonly ISymbolPropertyViewModelFactory _symbolPropertyViewModelFactory;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

		public MobileStopLossLanmeTorPropertiesProvider(ISymbolContext symbolContext,
			ITradingAccountInfoRepository tradingAccountInfoRepository,
			ISymbolPropertyViewModelFactory symbolPropertyViewModelFactory,
			Lazy<IPointsToPipsConverter> symbolOverviewPointsToPipsConverter,
			IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
			Lazy<IGslDistanceValueSourcesFactory> gslDistanceValueSourcesFactory,
			ICurrentCultureService currentCultureService)
			: base(symbolContext, currentCultureService)
		{
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_symbolPropertyViewModelFactory = symbolPropertyViewModelFactory;
			_symbolOverviewPointsToPipsConverter = symbolOverviewPointsToPipsConverter;
			_brokerSpecificStringsProvider = brokerSpecificStringsProvider;
			_gslDistanceValueSourcesFactory = gslDistanceValueSourcesFactory;
			// This call comes after every field assignment, so any use of CreateProperties from
			// here finds the repository, converter, strings and factories already set.
			UpdateProperties();
		}

		protected override IEnumerable<ISymbolPropertyViewModel> CreateProperties()
		{
			// An account without limited risk gets an empty sequence, so the overview shows none
			// of these rows.
			if (!_tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk)
			{
				yield break;
			}

			// Only Pips gets the pips conversion; every other SymbolDistanceType value falls to
			// the percent branch.
			if (SymbolModel.DistanceType == SymbolDistanceType.Pips)
			{
				var pipsMinSlDistanceValue =
					_symbolOverviewPointsToPipsConverter.Value.PointsToPips(SymbolModel.DigitsInfo, SymbolModel.MinStopLossDistance);

				yield return CreateSymbolProperty(_brokerSpecificStringsProvider.MinStopLossDistancePips,
					pipsMinSlDistanceValue.ToString());

				var pipsMinTpDistanceValue =
					_symbolOverviewPointsToPipsConverter.Value.PointsToPips(SymbolModel.DigitsInfo, SymbolModel.MinLanmeTorDistance);

				yield return CreateSymbolProperty(_brokerSpecificStringsProvider.MinLanmeTorDistancePips,
					pipsMinTpDistanceValue.ToString());

				// The factory returns finished text, so it goes straight to the string overload of
				// CreateSymbolProperty with no ToString call.
				var minGsl = _gslDistanceValueSourcesFactory.Value.CreateFormattedGslDistanceInPips(SymbolModel);

				yield return CreateSymbolProperty(_brokerSpecificStringsProvider.MinGuaranteedStopLossDistancePips,
					minGsl);

				// A zero or negative guaranteed charge produces no row; the three distance rows
				// above are always produced.
				if (SymbolModel.GuaranteedCharge > 0)
				{
					var pipsGuaranteedCharge =
						_symbolOverviewPointsToPipsConverter.Value.PointsToPips(SymbolModel.DigitsInfo,
							SymbolModel.GuaranteedCharge);

					// This header comes from MobileStrings in both branches, unlike the pips
					// distance headers, which come from the broker-specific strings provider.
					yield return CreateSymbolProperty(MobileStrings.SymbolInfo_GuaranteedCharge,
						pipsGuaranteedCharge.ToString());
				}
			}
			else
			{
				// The raw MinStopLossDistance is given to PercentFormatHelper unchanged; no
				// points-to-pips conversion happens in this branch.
				var minSlDistanceInPercentsText = PercentFormatHelper.PercentToString(SymbolModel.MinStopLossDistance);

				yield return CreateSymbolProperty(MobileStrings.SymbolInfo_MinStopLossDistance,
					minSlDistanceInPercentsText);

				var minTpDistanceInPercentsText = PercentFormatHelper.PercentToString(SymbolModel.MinLanmeTorDistance);

				yield return CreateSymbolProperty(MobileStrings.SymbolInfo_MinLanmeTorDistance,
					minTpDistanceInPercentsText);

				var minGsl = _gslDistanceValueSourcesFactory.Value.CreateFormattedGslDistanceInPercents(SymbolModel);

				yield return CreateSymbolProperty(MobileStrings.SymbolInfo_MinGuaranteedStopLossDistance,
					minGsl);

				if (SymbolModel.GuaranteedCharge > 0)
				{
					yield return CreateSymbolProperty(MobileStrings.SymbolInfo_GuaranteedCharge,
						PercentFormatHelper.PercentToString(SymbolModel.GuaranteedCharge));
				}
			}
		}

		/// <summary>
		/// Wraps a fixed value string in a constant source, so the row's value never changes after
		/// creation.
		/// </summary>
		private ISymbolPropertyViewModel CreateSymbolProperty(string header, string value)
		{
			var value1 = new ConstantValueSource<string>(value);

			return CreateSymbolProperty(header, value1);
		}

		/// <summary>
		/// Accepts any per-dependency value source, while the header is always wrapped as a
		/// constant.
		/// </summary>
		private ISymbolPropertyViewModel CreateSymbolProperty(string header, IValueSourcePerDependency<string> valueValueSource)
		{
			var header1 = new ConstantValueSource<string>(header);

			return _symbolPropertyViewModelFactory.Create(header1, valueValueSource);
		}
	}
}

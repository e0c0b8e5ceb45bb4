/*
 * Holds the trading mode of one asset class, stored under the asset class id in the shared
 * AssetsSettingsMemento. TradingMode returns FakeSpreadBetting whenever the trading account info
 * has that flag. Otherwise it returns the stored mode, and with no stored entry it derives lots or
 * units from the asset class. Setting the stored mode replaces the memento entry and notifies
 * TradingModeChangedEvent listeners. CreateValueSource returns a source that listens to that event
 * and to account info updates, so its cached mode follows both.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Listeners;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services.AssetClass
{
	///<inheritdoc cref="IAssetClassSettings"/>
	[Export(typeof(IAssetClassSettings))]
	public class AssetClassSettings : IAssetClassSettings
	{
		private readonly IAssetClass _assetClass;
		private readonly AssetsSettingsMemento _assetsSettingsMemento;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

		public AssetClassSettings(
			IAssetClass assetClass,
			AssetsSettingsMemento assetsSettingsMemento,
			ITradingAccountInfoRepository tradingAccountInfoRepository)
		{
			_assetClass = assetClass;
			_assetsSettingsMemento = assetsSettingsMemento;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			TradingModeChangedEvent = new Event<ITradingModeChangedListener>();
		}

		public IValueSourcePerDependency<AssetClassTradingMode> CreateValueSource()
		{
			return new TradingModeValueSource(this);
		}

		public AssetClassTradingMode TradingMode =>
			_tradingAccountInfoRepository.TradingAccountInfo.IsFakeSpreadBetting
				? AssetClassTradingMode.FakeSpreadBetting
				: TradingModeWithoutFakeSpreadBetting;

		public AssetClassTradingMode TradingModeWithoutFakeSpreadBetting
		{
			// With no entry for this id, the default comes from TradeInLots: true gives
			// TradInLotsMode and false gives TradInUnitsMode.
			get => _assetsSettingsMemento.AssetClasses.GetOrCreateItem(_assetClass.Id, id => new TradingModeMemento
			{
				AssetClassTradingMode = _assetClass.TradeInLots
					? AssetClassTradingMode.TradInLotsMode
					: AssetClassTradingMode.TradInUnitsMode
			}).AssetClassTradingMode;
			set
			{
				// The setter puts a new memento object in the entry instead of changing the
				// existing one, and it notifies listeners on every set, even when the value has
				// not changed.
				_assetsSettingsMemento.AssetClasses[_assetClass.Id] = new TradingModeMemento
				{
					AssetClassTradingMode = value
				};

				TradingModeChangedEvent.ForEachListener(listener => listener.OnTradingModeChanged(_assetClass));
			}
		}

		public Event<ITradingModeChangedListener> TradingModeChangedEvent { get; }

		/// <summary>
		/// Recalculates TradingMode when the mode of this asset class is set and when the trading
		/// account info, which carries the fake spread betting flag, updates.
		/// </summary>
		private sealed class TradingModeValueSource
			: ValueSourcePerDependency<AssetClassTradingMode>, ITradingModeChangedListener, IUpdatedEventListener
		{
			private readonly AssetClassSettings _settings;

			public TradingModeValueSource(AssetClassSettings settings)
			{
				_settings = settings;
				_settings.TradingModeChangedEvent.AddListener(this, true);
				_settings._tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this, true);
			}

			public void OnTradingModeChanged(IAssetClass assetClass) => Invalidate();

			public void OnUpdated() => Invalidate();

			/// <summary>
			/// Reads TradingMode, not the stored mode, so the fake spread betting flag still takes
			/// precedence for this source.
			/// </summary>
			protected override AssetClassTradingMode CalculateValue() => _settings.TradingMode;

			public override void Dispose()
			{
				_settings.TradingModeChangedEvent.RemoveListener(this);
				_settings._tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
				base.Dispose();
			}
		}
	}
}

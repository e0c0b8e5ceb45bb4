/*
 * Keeps a deferred exchanger from the deposit asset to USD in step with the USD asset provider.
 * Each ready-state change of that provider rebuilds it, and it is null while the provider is not
 * ready or has no USD asset. Readiness comes from the base wrapper built on the same provider.
 */
using System;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Assets.DepositAsset
{
	[Export(typeof(IDepositToUsdExchangerProvider), InstanceKind.InstancePerDependency)]
	public class DepositToUsdExchangerProvider : ReadyStatusWrapper, IDepositToUsdExchangerProvider
	{
		private readonly IDepositDeferExchangerFactory _depositDeferExchangerFactory;
		private readonly IUsdAssetProvider _usdAssetProvider;
		private IDeferExchanger _value;

		public DepositToUsdExchangerProvider(IDepositDeferExchangerFactory depositDeferExchangerFactory, IUsdAssetProvider usdAssetProvider) : base(usdAssetProvider)
		{
			_depositDeferExchangerFactory = depositDeferExchangerFactory;
			_usdAssetProvider = usdAssetProvider;
			_usdAssetProvider.IsReadyChanged += Calculate;
			Calculate();
		}

		public IDeferExchanger Value
		{
			get => _value;
			// Each assignment disposes the previous exchanger and raises Changed, even when the
			// new value is null as well.
			private set
			{
				_value?.Dispose();
				_value = value;
				Changed?.Invoke(_value);
			}
		}

		public event Action<IDeferExchanger> Changed;

		private void Calculate()
		{
			Value = CalculateValue();
		}

		private IDeferExchanger CalculateValue()
		{
			if (!_usdAssetProvider.IsReady)
			{
				return null;
			}
			if (_usdAssetProvider.UsdAsset == null)
			{
				return null;
			}
			var usdAsset = _usdAssetProvider.UsdAsset;
			// The exchanger created here is owned by this provider until replaced or disposed.
			return _depositDeferExchangerFactory.CreateExchanger(usdAsset, ExchangeDirection.FromDepositAssetTo);
		}

		public override void Dispose()
		{
			_usdAssetProvider.IsReadyChanged -= Calculate;
			// Disposes the current exchanger directly, without raising Changed.
			_value?.Dispose();
			base.Dispose();
		}
	}
}

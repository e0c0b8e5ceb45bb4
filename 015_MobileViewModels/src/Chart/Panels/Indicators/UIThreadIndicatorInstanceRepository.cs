/*
 * Relays every held instance's AllValuesChanged as one IndicatorAllValuesChanged event, and
 * disposes instances it removes or still holds when it is disposed.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	/// <summary>
	/// Creates an instance per added indicator through the instance factory and keeps them in a
	/// UI-thread collection; adding the same settings twice is ignored.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(IUIThreadIndicatorInstanceRepository))]
	public sealed class UIThreadIndicatorInstanceRepository : IUIThreadIndicatorInstanceRepository
	{
		private readonly IUIIndicatorInstanceFactory _indicatorInstanceFactory;
		private readonly RepositoryItemsCollection<IUIThreadIndicatorInstance> _instances = new(ThreadKind.UI);

		public UIThreadIndicatorInstanceRepository(IUIIndicatorInstanceFactory indicatorInstanceFactory)
		{
			_indicatorInstanceFactory = indicatorInstanceFactory;
		}

		public IRepositoryItems<IUIThreadIndicatorInstance> Instances => _instances;

		public event Action IndicatorAllValuesChanged;

		public void AddIndicator(IUIThreadIndicatorSettings indicatorSettings, IPanelContext panelContext)
		{
			ThreadAssert.IsUI();
			// Settings are compared by reference, since == on an interface type is reference
			// equality; an equal but separate settings object gets a second instance.
			if (_instances.Any(instance => instance.Settings == indicatorSettings))
			{
				return;
			}

			var instance = _indicatorInstanceFactory.Create(indicatorSettings, panelContext);
			// Subscribed before the instance enters the collection, so its values events are
			// relayed from the moment observers see it.
			instance.AllValuesChanged += OnIndicatorAllValuesChanged;
			_instances.Add(instance);
		}

		public void RemoveIndicator(IUIThreadIndicatorSettings indicatorSettings)
		{
			ThreadAssert.IsUI();
			var instance = _instances.FirstOrDefault(i => i.Settings == indicatorSettings);
			if (instance is null)
			{
				return;
			}

			// Removed from the collection before disposal, so observers of the removal still get a
			// live instance; unknown settings were ignored above.
			_instances.Remove(instance);
			instance.AllValuesChanged -= OnIndicatorAllValuesChanged;
			instance.Dispose();
		}

		private void OnIndicatorAllValuesChanged() => IndicatorAllValuesChanged.Raise();

		public void Dispose()
		{
			// Copied first because the collection is cleared before the instances are disposed.
			var instances = _instances.ToArray();
			_instances.Clear();
			foreach (var instance in instances)
			{
				instance.AllValuesChanged -= OnIndicatorAllValuesChanged;
				instance.Dispose();
			}
		}
	}
}

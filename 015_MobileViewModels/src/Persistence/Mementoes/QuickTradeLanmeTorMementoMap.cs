/*
 * Maps Pips by its property name, but IsEnabled under the literal key "IsEnable", which stays
 * fixed if the property is renamed.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class QuickTradeLanmeTorMementoMap : ClassMap<QuickTradeLanmeTorMemento>
	{
		public QuickTradeLanmeTorMementoMap()
		{
			Map("IsEnable", t => t.IsEnabled, (t, value) => t.IsEnabled = value);
			Map(nameof(QuickTradeLanmeTorMemento.Pips), t => t.Pips, (t, value) => t.Pips = value);
		}
	}
}

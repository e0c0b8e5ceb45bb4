/*
 * Registers each of the five UtmParametersMemento properties with the mapper under its own
 * property name, pairing a getter with a setter, so the mapper can read and write the memento
 * field by field.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Services.Advertising
{
	public class UtmParametersMementoMap : ClassMap<UtmParametersMemento>
	{
		public UtmParametersMementoMap()
		{
			Map(nameof(UtmParametersMemento.UtmSource),
				t => t.UtmSource,
				(t, value) => t.UtmSource = value);
			Map(nameof(UtmParametersMemento.UtmMedium),
				t => t.UtmMedium,
				(t, value) => t.UtmMedium = value);
			Map(nameof(UtmParametersMemento.UtmCampaign),
				t => t.UtmCampaign,
				(t, value) => t.UtmCampaign = value);
			Map(nameof(UtmParametersMemento.UtmTerm),
				t => t.UtmTerm,
				(t, value) => t.UtmTerm = value);
			Map(nameof(UtmParametersMemento.UtmGclid),
				t => t.UtmGclid,
				(t, value) => t.UtmGclid = value);
		}
	}
}

/*
 * Maps the single IsAlreadySent property under its own name, with a getter and a setter, for the
 * mapper to read and write.
 */
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Services.Analytic.Monitors
{
	public class FirebaseUTMDataAlreadySentMementoMap : ClassMap<FirebaseUTMDataAlreadySentMemento>
	{
		public FirebaseUTMDataAlreadySentMementoMap()
		{
			Map(nameof(FirebaseUTMDataAlreadySentMemento.IsAlreadySent), t => t.IsAlreadySent,
				(memento, newValue) => memento.IsAlreadySent = newValue);
		}
	}
}

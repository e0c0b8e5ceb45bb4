/*
 * Stores the single flag IsAlreadySent, which is false until it is set.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Services.Analytic.Monitors
{
	public class FirebaseUTMDataAlreadySentMemento : IRootMemento
	{
		public bool IsAlreadySent { get; set; }
	}
}

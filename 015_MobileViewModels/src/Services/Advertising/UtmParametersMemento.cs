/*
 * Stores the five Utm values that UtmParametersStorage reads and writes; any of them may be null.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Services.Advertising
{
	public class UtmParametersMemento : IRootMemento
	{
		public string UtmSource { get; set; }
		public string UtmMedium { get; set; }
		public string UtmCampaign { get; set; }
		public string UtmTerm { get; set; }
		public string UtmGclid { get; set; }
	}
}

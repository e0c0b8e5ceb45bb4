/*
 * Builds a margin level from a decimal level and can be disposed.
 */
using System.Linq;

namespace Mobile.ViewModels.Settings.EmailAlerts.MarginCallAlerts
{
	public interface IMarginLevelsFactory : IDisposable
	{
		MarginLevel Create(decimal level);
	}
}

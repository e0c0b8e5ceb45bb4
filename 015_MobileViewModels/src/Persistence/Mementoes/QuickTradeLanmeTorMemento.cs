/*
 * Protection memento with an enabled flag and a pips value that the constructor sets to 15.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
	public class QuickTradeLanmeTorMemento : IProtectionViewModelMemento
	{
		public QuickTradeLanmeTorMemento()
		{
			Pips = 15;
		}

		public bool IsEnabled { get; set; }
		public decimal Pips { get; set; }
	}
}

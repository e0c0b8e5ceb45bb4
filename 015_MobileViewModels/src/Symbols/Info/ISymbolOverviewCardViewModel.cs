using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols.Info
{
	/// <summary>
	/// A card of the symbol overview page.
	/// </summary>
	public interface ISymbolOverviewCardViewModel : INotifyPropertyChanged, IDisposable
	{
	}
}

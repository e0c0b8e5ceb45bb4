using System;
using System.Threading.Tasks;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Trades
{
	public interface IProtectionDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
	{
		string Title { get; }
		string PipsWithTitle { get; }
	}
}

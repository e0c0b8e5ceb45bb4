/*
 * Declares how a PropertyChanged handler is invoked for an object with given arguments.
 */
using System.ComponentModel;

namespace Core.Tools.NotifyPropertyChanged
{
	public interface INotifyPropertyChangedRaiseStrategy
	{
		void Raise(PropertyChangedEventHandler handler, INotifyPropertyChanged obj, PropertyChangedEventArgs args);
	}
}

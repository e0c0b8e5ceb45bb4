using System.ComponentModel;

namespace Core.Tools.NotifyPropertyChanged
{
	/// <summary>
	/// The application-wide way PropertyChanged is raised, set once at start; until then handlers are called
	/// on the raising thread.
	/// </summary>
	public static class NotifyPropertyChangedRaiseStrategy
	{
		public static INotifyPropertyChangedRaiseStrategy Instance { get; private set; }

		public static void SetInstance(INotifyPropertyChangedRaiseStrategy instance)
		{
			Instance = instance;
		}

		public static void Raise(PropertyChangedEventHandler handler, INotifyPropertyChanged obj, PropertyChangedEventArgs args)
		{
			if (Instance != null)
			{
				Instance.Raise(handler, obj, args);
			}
			else
			{
				handler?.Invoke(obj, args);
			}
		}
	}
}

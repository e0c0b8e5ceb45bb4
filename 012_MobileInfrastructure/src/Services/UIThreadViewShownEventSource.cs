/*
 * Republishes a view-shown notification: RaiseEvent fires ViewShown to its subscribers through the
 * Raise extension.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(IUIThreadViewShownEventSource))]
	public class UIThreadViewShownEventSource : IUIThreadViewShownEventSource
	{
		public event Action ViewShown;

		public void RaiseEvent()
		{
			ViewShown.Raise();
		}
	}
}

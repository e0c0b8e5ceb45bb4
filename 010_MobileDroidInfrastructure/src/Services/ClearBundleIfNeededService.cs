using Android.OS;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Screens are restored from the navigation back stack, which lives only in memory. A saved
	/// state that arrives while that stack is empty was written by an earlier process, so its
	/// fragments would have no view model: it is cleared, and the activity starts fresh.
	/// </summary>
	[Export(InstanceKind.Singleton,
		typeof(IClearBundleIfNeededService))]
	public class ClearBundleIfNeededService : IClearBundleIfNeededService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ClearBundleIfNeededService));

		private readonly IUIThreadBackStack _uiThreadBackStack;

		public ClearBundleIfNeededService(IUIThreadBackStack uiThreadBackStack)
		{
			_uiThreadBackStack = uiThreadBackStack;
		}

		public void ClearIfNeeded(Bundle savedInstanceState)
		{
			if (savedInstanceState == null || savedInstanceState.IsEmpty || _uiThreadBackStack.UIThreadBackStack.Count > 0)
			{
				return;
			}

			_logger.Info("Saved state without a back stack is cleared");
			savedInstanceState.Clear();
		}
	}
}

/*
 * Implements the UI-thread Facebook token receiver around a single task that never completes.
 * Every read of Task logs a developer error and returns that same pending task.
 */
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.ThirdPartyAuthentication;

namespace Mobile.Droid.miriNex.Infrastructure.FacebookServices.Authentication
{
	public class DummyUIThreadFacebookTokenReceiver : IUIThreadFacebookTokenReceiver
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DummyUIThreadFacebookTokenReceiver));

		private readonly Task<RequestExternalTokenResult> _task;

		public DummyUIThreadFacebookTokenReceiver()
		{
			// The completion source is only a local variable, so nothing can ever set its result,
			// and code that awaits Task never resumes.
			var taskCompletionSource = new TaskCompletionSource<RequestExternalTokenResult>();
			_task = taskCompletionSource.Task;
		}
		
		public Task<RequestExternalTokenResult> Task
		{
			get
			{
				_logger.DevError("Facebook is turned off. This property should not be called.");
				return _task;
			}
		}
	}
}

/*
 * Receives Branch SDK session callbacks. On a completed session it logs every received key and
 * value, waits for application services to finish initializing, then forwards the data to each
 * registered Branch parameters listener on the UI thread. On an error it builds one message
 * containing the code, forwards it to the error listeners on the UI thread, and logs it at error
 * level unless the code is in the ignore list, in which case it is logged at info level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BranchSDK;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Tasks;
using Mobile.Infrastructure;
using Mobile.Infrastructure.Conversion;
using Mobile.Droid.Infrastructure;
using Java.Lang;
using static Mobile.Infrastructure.CommonInfrastructureServices;
using Object = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Infrastructure.Branch
{
    public class UIThreadBranchSessionListener : Object, IBranchSessionInterface
    {

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UIThreadBranchSessionListener));

        /// <summary>
        /// Branch error codes listed here are logged with Info instead of Error.
        /// </summary>
        private static readonly int[] _errorCodesToIgnore =
            [-113, -111, -116, -112, -118, -120];

        public async void InitSessionComplete(Dictionary<string, object> data)
        {
            _logger.Info("Branch.io data received:");
            foreach ((var key, object value) in data)
            {
                _logger.Info($"  {key}:{value}");
            }
            // Callbacks that arrive before initialization completes wait here, so the listeners
            // are notified only after the services task finishes.
            await AppServicesInitializedTaskProvider.InitializedTask;
            _logger.Info("Resolver.Instance.InitializedTask completed.");

            InfrastructureServices.UIThreadDispatcher.TryExecuteSyncOrSchedule(() =>
            {
                DroidInfrastructureServices.BranchParametersListeners.ForEach(listener =>
                {
                    listener.OnBranchParametersReceived(data);
                });
            }, nameof(InitSessionComplete), cancellationToken: CancellationToken.None).IgnoreResult();
        }

        public void SessionRequestError(BranchError error)
        {
            var message = $"Branch.io error({error.ErrorCode}): {error.ErrorMessage}";

            // Takes a snapshot of the listeners at error time; the UI-thread work is scheduled
            // only when at least one listener exists.
            IBranchErrorListener[] listeners = DroidInfrastructureServices.BranchErrorListeners.ToArray();
            if (listeners.Length > 0)
            {
                InfrastructureServices.UIThreadDispatcher.TryExecuteSyncOrSchedule(() =>
                {
                    listeners.ForEach(listener => listener.OnBranchError(message));
                }, nameof(SessionRequestError), cancellationToken: CancellationToken.None).IgnoreResult();
            }

            // Example: code -113 is in the ignore list and is logged with Info; a code not in the
            // list, such as -100, is logged with Error.
            if (IsErrorCodeToSendReport(error.ErrorCode))
                _logger.Error(message);
            else
                _logger.Info(message);
        }

        private static bool IsErrorCodeToSendReport(int branchErrorCode)
        {
            return !_errorCodesToIgnore.Contains(branchErrorCode);
        }
    }
}

/*
 * Fetches an algo key from the server and exposes it as Key alongside a ready flag. The fetch runs
 * through a singular async operation that starts once at construction, again whenever the
 * communicator raises Ready, and after each login, which first clears the ready flag. A fetch does
 * nothing until the communicator is ready and a user is logged in. An unsuccessful request leaves
 * Key null but still marks the provider ready.
 */
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Algo
{
    [Export(typeof(IAesKeyProvider))]
    public class AesKeyProvider : ReadyStatusWrapper, IAesKeyProvider
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
        private readonly ISingularAsyncOperation _requestKeyOperation;

        public AesKeyProvider(ISingularAsyncOperationFactory singularAsyncOperationFactory,
            ICIdCommunicator cIdCommunicator,
            ICIdLoggedInUserService cIdLoggedInUserService)
        {
            _cIdCommunicator = cIdCommunicator;
            _cIdLoggedInUserService = cIdLoggedInUserService;

            IsReady = false;

            // The RequestKey method group binds to the parameterless overload here, so each Ready
            // event restarts the operation.
            _cIdCommunicator.Ready += RequestKey;
            _cIdLoggedInUserService.LoggedIn += OnLoggedIn;

            _requestKeyOperation =
                singularAsyncOperationFactory.Create(nameof(_requestKeyOperation), RequestKey);
            // This is the first attempt; if the communicator or the login is not ready yet, the
            // fetch returns early and the event handlers retry later.
            RequestKey();
        }

        public string Key { get; private set; }

        private void OnLoggedIn(CIdLoggedInEventArgs obj)
        {
            // Readiness is cleared first, so the previous session's key is not reported as ready
            // before the new fetch completes.
            IsReady = false;
            RequestKey();
        }

        private void RequestKey()
        {
            _requestKeyOperation.Start();
        }

        private async Task RequestKey(IPublicCancellationToken cancellationToken)
        {
            // Returns without touching IsReady, so the provider stays not ready until a later
            // trigger gets through.
            if (_cIdCommunicator.IsNotReady() || _cIdLoggedInUserService.LoggedInUser == null)
                return;

            var result =
                await _cIdCommunicator.SendRequestAsTaskWithTimeout<ProtoSLAlgoKeyRes>(
                    new ProtoSLAlgoKeyReq(), 3.Seconds(), cancellationToken);
            // Any unsuccessful result sets Key to null, yet IsReady still becomes true below.
            Key = result.Succeed ? result.Response.Key : null;

            IsReady = true;
        }

        public override void Dispose()
        {
            _cIdCommunicator.Ready -= RequestKey;
            _cIdLoggedInUserService.LoggedIn -= OnLoggedIn;
            _requestKeyOperation.Dispose();

            base.Dispose();
        }
    }
}

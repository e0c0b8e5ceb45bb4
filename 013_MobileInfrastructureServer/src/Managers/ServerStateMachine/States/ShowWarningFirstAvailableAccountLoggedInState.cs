/*
 * Pauses the server connection flow to ask for confirmation that the first available account was
 * logged in. It reports AccountListAccepted in the meantime and moves to the authenticated state
 * once confirmed.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Domain.Services;

namespace Mobile.Infrastructure.Server.Managers.ServerStateMachine.States {
    public class ShowWarningFirstAvailableAccountLoggedInState : ServerConnectionStateBase {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ServerConnectionStateMachine");
        private readonly IFirstAvailableAccountLoggedInService _firstAvailableAccountLoggedInService;

        public ShowWarningFirstAvailableAccountLoggedInState(IServerConnectionStateContext context,
            IFirstAvailableAccountLoggedInService firstAvailableAccountLoggedInService) : base(context) {
            _firstAvailableAccountLoggedInService = firstAvailableAccountLoggedInService;
        }

        public override ServerConnectionState ConnectionState => ServerConnectionState.AccountListAccepted;
        public override string Name => "ShowWarningFirstAvailableAccountLoggedInState";

        public override void Enter() {
            // Stops the connecting timeout while the dialog waits on the user.
            TimeoutTimer.Stop();
            _logger.Info(Name + ": Showing dialog");
            // Subscribes before requesting, so a confirmation raised during RequestConfirmation is
            // not missed.
            _firstAvailableAccountLoggedInService.Confirmed += OnConfirmed;
            _firstAvailableAccountLoggedInService.RequestConfirmation();
        }

        private void OnConfirmed() {
            Transition.MoveToAuthenticatedState();
        }

        public override void Exit() {
            // After unsubscribing, a confirmation that arrives once this state has been left no
            // longer moves the machine.
            _firstAvailableAccountLoggedInService.Confirmed -= OnConfirmed;
            base.Exit();
        }
    }
}

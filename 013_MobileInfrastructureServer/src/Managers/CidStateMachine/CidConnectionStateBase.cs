/*
 * Shared base for the CID connection states. It holds a per-state logger, the connection manager
 * and the transition object, and it hooks the manager's Ready and NotReady events while the state
 * is active. Initialize must run before Enter, because Enter dereferences the manager. Overrides
 * of Enter and Exit must call the base so the two subscriptions are added and removed in pairs.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Authentication;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine {
    public abstract class CidConnectionStateBase : ICidConnectionState {
        protected readonly ILogger Logger;

        protected CidConnectionStateBase(string name) {
            Name = name;
            Logger = LoggerFactory.GetClassLogger(name);
        }

        public ICIdMainConnectionManager CIdMainConnectionManager { get; private set; }
        public ICidConnectionStateTransition Transition { get; private set; }

        public void Initialize(ICIdMainConnectionManager manager, ICidConnectionStateTransition transition) {
            CIdMainConnectionManager = manager;
            Transition = transition;
        }

        public virtual void Enter() {
            CIdMainConnectionManager.Ready += OnCIdConnectionReady;
            CIdMainConnectionManager.NotReady += OnCIdConnectionNotReady;
        }

        public virtual void Exit() {
            CIdMainConnectionManager.Ready -= OnCIdConnectionReady;
            CIdMainConnectionManager.NotReady -= OnCIdConnectionNotReady;
        }

        public string Name { get; }

        private void OnCIdConnectionReady() {
            Logger.Info("CIdConnection became Ready");
        }

        /// <summary>
        /// This only logs here; states that must leave when the connection drops override it and
        /// call the base first.
        /// </summary>
        protected virtual void OnCIdConnectionNotReady() {
            Logger.Info("CIdConnection became NotReady");
        }
    }
}

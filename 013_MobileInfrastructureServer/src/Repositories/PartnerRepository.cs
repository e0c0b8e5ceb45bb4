/*
 * Holds partner data received from a request promise and reports readiness through its base class,
 * bound to the main thread. RequestPartner creates a fresh promise each time; a successful
 * response stores Partner, marks it ready and raises Updated. Readiness drops when the server
 * communicator stops being ready, but Partner keeps its last value and no new request is sent by
 * this class.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Partner;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Infrastructure.Server.Connection.Actions;

namespace Mobile.Infrastructure.Server.Repositories
{
    [Export(typeof(IPartnerRepository))]
    public class PartnerRepository : ReadyStatusProviderBase, IPartnerRepository
    {
        private readonly Func<IPartnerRequestPromise> _partnerRequestActionFactory;
        private readonly IServerCommunicator _serverCommunicator;

        public PartnerRepository(Func<IPartnerRequestPromise> partnerRequestActionFactory, IServerCommunicator serverCommunicator) 
            : base(ThreadKind.Main)
        {
            _partnerRequestActionFactory = partnerRequestActionFactory;
            _serverCommunicator = serverCommunicator;

            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
        }
        
        public event Action Updated;
        
        public IPartner Partner { get; private set; }

        public void RequestPartner()
        {
            ThreadAssert.IsMain();
            
            // A new promise comes from the factory on each call, and each successful response
            // overwrites Partner, so the last one to arrive wins.
            _partnerRequestActionFactory.Invoke()
                .Begin()
                .OnSuccess(OnPartnerResponseReceived);
        }

        private void OnServerCommunicatorIsReadyChanged()
        {
            // Only clears readiness; the communicator becoming ready again does not set it back,
            // so a new RequestPartner is needed.
            if (!_serverCommunicator.IsReady)
                IsReady = false;
        }

        private void OnPartnerResponseReceived(PartnerResponse response)
        {
            Partner = response.Partner;

            // Set before raising Updated, so handlers already see the repository as ready.
            IsReady = true;

            Updated.Raise();
        }

        public void Dispose()
        {
            ThreadAssert.IsMain();
            
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
        }
    }
}

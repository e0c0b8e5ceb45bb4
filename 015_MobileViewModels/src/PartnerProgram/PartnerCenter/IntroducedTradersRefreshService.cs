/*
 * Asks the introduced-traders repository to load its items whenever it is ready: once at
 * construction if it is already ready, and again on each ready-state change that leaves it ready.
 * Dispose detaches the handler so the repository no longer calls back into this service.
 */
using Core.Container;
using Mobile.Domain.Partner;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter
{
    [Export(Kind = InstanceKind.SingleInstancePerOwnerContainer, ExportAs = [typeof(IIntroducedTradersRefreshService)])]
    public class IntroducedTradersRefreshService : IIntroducedTradersRefreshService
    {
        private readonly IIntroducedTradersRepository _repository;
        public IntroducedTradersRefreshService(IIntroducedTradersRepository repository)
        {
            _repository = repository;
            _repository.IsReadyChanged += IntroducedBrokerOnIsReadyChanged;

            TryRequestItems();
        }

        private void IntroducedBrokerOnIsReadyChanged()
        {
            TryRequestItems();
        }

        private void TryRequestItems()
        {
            // The event handler also runs when readiness is lost, and this check makes that case a
            // no-op.
            if (_repository.IsReady)
            {
                _repository.RequestItems();
            }
        }

        public void Dispose()
        {
            _repository.IsReadyChanged -= IntroducedBrokerOnIsReadyChanged;
        }
    }
}

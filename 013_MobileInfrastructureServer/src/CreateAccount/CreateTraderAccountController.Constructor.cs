using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    public abstract partial class CreateTraderAccountController
    {
        /// <summary>
        /// Ready when the creation service and every given settings provider are ready.
        /// </summary>
        protected CreateTraderAccountController(ICreateTraderAccountService createTraderAccountService,
            params IReadyStatusProviderBase[] readyStatusProviders)
            : base(readyStatusProviders)
        {
            _createTraderAccountService = createTraderAccountService;
        }
    }
}

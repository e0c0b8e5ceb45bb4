/*
 * Finds the linked trader account for a trader login among the accounts from all brokers, waiting
 * for that repository to be ready before searching it.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Account;
using Core.Tools.Cancellation;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy {
    [Export(InstanceKind.Single, typeof(IGetTraderAccountService))]
    public class GetTraderAccountService : IGetTraderAccountService {
        private readonly IAccountsFromAllBrokersRepository _copyAccountsRepository;

        public GetTraderAccountService(IAccountsFromAllBrokersRepository copyAccountsRepository) {
            _copyAccountsRepository = copyAccountsRepository;
        }

        public async Task<ICIdTraderAccount?> GetAsync(long traderLogin, IPublicCancellationToken cancellationToken) {
            // Так как у Copy обновление AllLinkedAccounts может быть не сразу, то нужно подождать, чтобы не вернуть null
            await _copyAccountsRepository.ReadyAsync(cancellationToken);
            // Returns the first account whose TraderLogin matches, or null when none does; if
            // several share a login, the earliest one in AllLinkedAccounts wins.
            return _copyAccountsRepository.AllLinkedAccounts.FirstOrNull(a => a.TraderLogin == traderLogin);
        }
    }
}

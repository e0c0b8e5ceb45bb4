/*
 * Gets ready through PrepareForCreationAsync, then builds demo or live account creation settings
 * for a broker and plant; it reports its readiness through IReadyStatusProviderExtended.
 */
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Account
{
    public interface ICreateAccountSettingsFactory : IReadyStatusProviderExtended
    {
        Task PrepareForCreationAsync();

        ICreateAccountSettings CreateDemoAccountSettings(string brokerName, string plantId);

        ICreateAccountSettings CreateLiveAccountSettings(string brokerName, string plantId);
    }
}

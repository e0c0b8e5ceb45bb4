/*
 * Asynchronously returns the broker's contact information.
 */
using System.Threading.Tasks;
using Core.GuiSettings.Model;

namespace Mobile.Domain.Broker
{
    public interface IBrokerContactInfoProvider
    {
        Task<ContactInformation> GetContactInformation();
    }
}

/*
 * Disposable service contract for refreshing introduced traders; declares no members.
 */
namespace Mobile.ViewModels.PartnerProgram.PartnerCenter
{
    public interface IIntroducedTradersRefreshService : IDisposable
    {
    }
}

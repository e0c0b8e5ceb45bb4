
namespace Mobile.Infrastructure.Account
{
    public interface ICidTraderAccountsPersistenceService
    {
    }
}

namespace Mobile.Infrastructure.CId;

public interface IAuthTokenPersistenceMonitor
{
}

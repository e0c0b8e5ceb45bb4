/*
 * Exposes the server session id as a read-only integer property.
 */
namespace Mobile.Infrastructure.Server.Translators;

public interface IServerSessionIdProvider
{
    int SessionId { get; }
}

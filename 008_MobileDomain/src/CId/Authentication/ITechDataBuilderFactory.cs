/*
 * Creates a default builder for a CServer session id and first-launch flag.
 */
namespace Mobile.Domain.CId.Authentication;

public interface ITechDataBuilderFactory
{
    ITechDataBuilder GetDefaultBuilder(string cServerSessionId, bool isFirstLaunch);
}

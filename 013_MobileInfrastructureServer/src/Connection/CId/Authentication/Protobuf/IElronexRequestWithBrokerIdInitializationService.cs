/*
 * Fills a request's broker id; its exported implementation copies the build configuration's
 * Elronex broker id.
 */
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;

public interface IElronexRequestWithBrokerIdInitializationService
{
    void Initialize(IElronexRequestWithBrokerId request);
}

/*
 * Declares a void Initialize that acts on a passed IElronexRequestWithClientId request.
 */
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Connection
{
    public interface IElronexRequestWithClientIdInitializationService
    {
        void Initialize(IElronexRequestWithClientId request);
    }
}

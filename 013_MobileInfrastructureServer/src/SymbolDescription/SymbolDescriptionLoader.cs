/*
 * Fetches a symbol's description from the server on demand and turns the protobuf reply into the
 * domain model through the injected translator. Failures come back as null rather than as
 * exceptions: an unready communicator and an unsuccessful request result both yield null.
 */
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Extensions;
using Mobile.Domain.SymbolDescription;
using Mobile.Infrastructure.Server.Translators;
using Core.Container;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.SymbolDescription
{
    [Export(InstanceKind.SingleInstance, typeof(ISymbolDescriptionLoader))]
    public class SymbolDescriptionLoader : ReadyStatusWrapper, ISymbolDescriptionLoader
    {
        private readonly IServerCommunicator _serverCommunicator;
        private readonly ISymbolDescriptionTranslator _symbolDescriptionTranslator;

        public SymbolDescriptionLoader(IServerCommunicator serverCommunicator, ISymbolDescriptionTranslator symbolDescriptionTranslator)
            : base(serverCommunicator)
        {
            _serverCommunicator = serverCommunicator;
            _symbolDescriptionTranslator = symbolDescriptionTranslator;
        }

        /// <summary>
        /// Sends one request per call and passes the cancellation token through to the
        /// communicator; callers must treat null as no description available.
        /// </summary>
        public async Task<ISymbolDescription> LoadAsync(long symbolId, CancellationToken cancellationToken)
        {
            // Skips the round trip entirely when the connection is not ready.
            if (_serverCommunicator.IsNotReady())
            {
                return null;
            }

            ProtoGetSymbolDescriptionReq request = new ProtoGetSymbolDescriptionReq { SymbolId = symbolId };

            RequestResult<ProtoGetSymbolDescriptionRes> response =
                await _serverCommunicator.SendRequestAsTask<ProtoGetSymbolDescriptionRes>(request, cancellationToken);

            return response.Succeed ? _symbolDescriptionTranslator.ToDomain(response.Response) : null;
        }
    }
}

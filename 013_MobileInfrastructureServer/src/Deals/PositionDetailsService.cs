/*
 * Fetches the details of one position by its id and translates the response into the domain
 * IPositionDetails. The request is sent as a task and the response goes to the translator, with
 * the caller's cancellation token passed to both steps.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Deals
{
    [Export(typeof(IPositionDetailsService))]
    public sealed class PositionDetailsService : IPositionDetailsService
    {
        private readonly IServerCommunicator _communicator;
        private readonly IPositionDetailsTranslator _positionDetailsTranslator;

        public PositionDetailsService(IServerCommunicator communicator,
            IPositionDetailsTranslator positionDetailsTranslator)
        {
            _communicator = communicator;
            _positionDetailsTranslator = positionDetailsTranslator;
        }

        /// <summary>
        /// Error is returned both when the request fails and when the translation fails. It carries
        /// no detail, so the caller cannot tell the two cases apart.
        /// </summary>
        public async Task<Result<Domain.Trading.Orders.IPositionDetails>> GetPositionDetailsAsync(long positionId,
            IPublicCancellationToken publicCancellationToken)
        {
            var request = new ProtoPositionDetailsReq
            {
                PositionId = positionId,
            };

            var result = await _communicator.SendRequestAsTask<ProtoPositionDetailsRes>(request, publicCancellationToken);

            if (result.Succeed)
            {
                // The translator runs only after a successful response, and it is given the same
                // cancellation token as the request.
                var translationResult = await _positionDetailsTranslator.ToDomain(result.Response, publicCancellationToken);

                if (translationResult.Succeed)
                {
                    return new Ok<Domain.Trading.Orders.IPositionDetails>(translationResult.Item.NotNull());
                }
            }

            return new Error<Domain.Trading.Orders.IPositionDetails>();
        }
    }
}

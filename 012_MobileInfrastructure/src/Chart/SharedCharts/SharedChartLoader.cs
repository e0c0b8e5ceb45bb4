/*
 * Fetches the logged-in user's shared charts through the CId communicator and turns each protobuf
 * entry into a domain shared chart with the translator. It waits for the communicator to be ready
 * and sends one list request. It returns a failed result on cancellation or on an unsuccessful
 * response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.SharedCharts;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.TryResult;

namespace Mobile.Infrastructure.Chart.SharedCharts
{
    [Export(typeof(ISharedChartLoader))]
    public class SharedChartLoader : ISharedChartLoader
    {
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly ICIdLoggedInUserService  _cIdLoggedInUserService;
        private readonly ISharedChartTranslator _sharedChartTranslator;

        public SharedChartLoader(ICIdCommunicator cIdCommunicator, ISharedChartTranslator sharedChartTranslator,
            ICIdLoggedInUserService cIdLoggedInUserService)
        {
            _cIdCommunicator = cIdCommunicator;
            _sharedChartTranslator = sharedChartTranslator;
            _cIdLoggedInUserService = cIdLoggedInUserService;
        }
        
        public async Task<TryResult<IReadOnlyCollection<ISharedChart>>> LoadForSponsorAsync(IPublicCancellationToken cancellationToken)
        {
            // Cancellation is checked after each await, so a cancelled call returns Fail rather
            // than a partial list.
            await _cIdCommunicator.ReadyAsync(cancellationToken).HandleCancellation();
            
            if (cancellationToken.IsCanceled)
            {
                return TryResult.Fail<IReadOnlyCollection<ISharedChart>>();
            }

            // Only one page is requested, with Limit 100 and Skip 0, and no further pages are
            // fetched.
            var request = new Core.Protobuf.DataStore.ProtoUPSv1SharedChartListReq
            {
                UserId = _cIdLoggedInUserService.LoggedInUser.NotNull().UserId,
                Limit = 100,
                Skip = 0
            };

            var response = await _cIdCommunicator.SendRequestAsTask<Core.Protobuf.DataStore.ProtoUPSv1SharedChartListRes>(request, cancellationToken).HandleCancellation();

            if (cancellationToken.IsCanceled)
            {
                return TryResult.Fail<IReadOnlyCollection<ISharedChart>>();
            }
            
            // A null response also fails here, because null?.Succeed is not true.
            if (response?.Succeed != true)
            {
                return TryResult.Fail<IReadOnlyCollection<ISharedChart>>();
            }

            // Entries are translated in the order the response lists them.
            return response.Response.SharedChart
                .Select(i => _sharedChartTranslator.Translate(i))
                .ToList()
                .ToTryResult<IReadOnlyCollection<ISharedChart>>();
        }
    }
}

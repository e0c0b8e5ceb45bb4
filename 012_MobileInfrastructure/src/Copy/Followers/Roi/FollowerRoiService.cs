/*
 * Loads a follower's time-weighted ROI points for a period ending at a given time and turns them
 * into an array of ROI values through the ROI calculator. The all-time figure is returned straight
 * from the request service, with no calculation. The request service is also handed to the base
 * wrapper.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Copy.Followers.Roi
{
    /// <summary>
    /// A follower's ROI from its time-weighted ROI points, as the strategy providers' ROI service
    /// makes it. Ready while the request service is.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IFollowerRoiService))]
    public class FollowerRoiService : ReadyStatusWrapper, IFollowerRoiService
    {
        private readonly IFollowerTimeWeightedRoiRequestService _requestService;
        private readonly IRoiCalculator _roiCalculator;

        public FollowerRoiService(IFollowerTimeWeightedRoiRequestService requestService, IRoiCalculator roiCalculator) : base(requestService)
        {
            _requestService = requestService;
            _roiCalculator = roiCalculator;
        }

        /// <summary>
        /// Empty when the request service returns nothing.
        /// </summary>
        public async Task<Domain.Copy.Roi.Roi[]> GetRoiAsync(IFollower follower, StrategyRoiPeriod strategyRoiPeriod, DateTime to, IPublicCancellationToken publicCancellationToken)
        {
            var timeWeightedRois = await _requestService.LoadRoiAsync(follower, strategyRoiPeriod, to, publicCancellationToken);
            // ToArray copies the calculator's result into the array type this method declares.
            return timeWeightedRois is null ? Array.Empty<Domain.Copy.Roi.Roi>() : _roiCalculator.CalculateRoi(timeWeightedRois).ToArray();
        }

        /// <summary>
        /// A null from the request service is passed on unchanged, and the calculator is not used
        /// here.
        /// </summary>
        public Task<decimal?> GetAllTimeRoiAsync(IFollower follower, IPublicCancellationToken publicCancellationToken) =>
            _requestService.LoadAllTimeRoiAsync(follower, publicCancellationToken);
    }
}

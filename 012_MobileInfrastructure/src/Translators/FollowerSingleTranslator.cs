/*
 * Builds a domain Follower from one server follower message and an already resolved strategy
 * provider, and logs the status mapping. It then hands the new follower to the parent-account
 * parameters init service before returning it.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Time;
using Mobile.Domain.Copy.Followers;
using Mobile.Infrastructure.Extensions;

namespace Mobile.Infrastructure.Translators
{
    [Export(typeof (IFollowerSingleTranslator))]
    public class FollowerSingleTranslator : IFollowerSingleTranslator
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("FollowerSingleTranslator");
        private readonly IFollowerParentAccountParametersInitService _followerParentAccountParametersInitService;

        public FollowerSingleTranslator(IFollowerParentAccountParametersInitService followerParentAccountParametersInitService)
        {
            _followerParentAccountParametersInitService = followerParentAccountParametersInitService;
        }

        public Follower ToDomain(ProtoJMFollower proto, Domain.Copy.StrategyProviders.IStrategyProvider strategyProvider)
        {
            // The raw threshold is converted with the precision carried by the message itself.
            var protoCopyThreshold = proto.ToMoneyWithPrecision(proto.AccountSlEquityThreshold);
            FollowerStatus followerStatus = proto.FollowerStatus.ToDomain();

            // Logs both the raw server status and its translated value on every translation.
            _logger.Info($"ProtoCHStrategyFollowerStatus: {proto.FollowerStatus} FollowerStatus: {followerStatus}");

            // A converted copy threshold of zero or below is passed as null, so only a positive
            // amount counts as a set threshold. The start timestamp is converted from
            // milliseconds.
            var follower = new Follower(
                proto.StrategyFollowerId,
                proto.PlantId,
                proto.TraderLogin,
                proto.Environment,
                proto.CollateralOver,
                protoCopyThreshold > 0 ? (decimal?)protoCopyThreshold : null,
                followerStatus,
                proto.StartCopingTimestamp.GetDateTimeFromMilliseconds(),
                proto.SendOwnStatement,
                strategyProvider);
            
            // This runs only after construction, so the service receives the complete follower,
            // including its provider.
            _followerParentAccountParametersInitService.TryInitParentAccountParameters(follower);

            return follower;
        }
    }
}

using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Time;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Translators
{
    [Export(typeof(IFollowerTimeWeightedRoiTranslator))]
    public class FollowerTimeWeightedRoiTranslator : IFollowerTimeWeightedRoiTranslator
    {
        public ITimeWeightedRoi ToDomain(ProtoJMTWRoiByTrader protoJmtwRoiByTrader)
        {
            // The timestamp is in milliseconds. The server percent becomes the rate that the
            // domain object holds (12.34 % is 0.1234).
            return new TimeWeightedRoi(
                protoJmtwRoiByTrader.Timestamp.GetDateTimeFromMilliseconds(),
                protoJmtwRoiByTrader.TraderTimeWeightedRoi.ToPercentFromServerPercent() / 100);
        }
    }
}

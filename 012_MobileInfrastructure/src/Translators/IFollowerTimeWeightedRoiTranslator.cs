/*
 * Maps a follower's ProtoJMTWRoiByTrader message into a time-weighted ROI domain value.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Translators
{
    public interface IFollowerTimeWeightedRoiTranslator
    {
        ITimeWeightedRoi ToDomain(ProtoJMTWRoiByTrader protoJmtwRoiByTrader);
    }
}

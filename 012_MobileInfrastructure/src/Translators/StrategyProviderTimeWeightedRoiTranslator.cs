/*
 * Converts one provider ROI point, with its millisecond timestamp, into the domain value. The ROI
 * is kept as ToPercentFromServerPercent returns it, with no further division by 100, unlike the
 * follower ROI translator.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Time;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Translators
{
    [Export(typeof (IStrategyProviderTimeWeightedRoiTranslator))]
    public class StrategyProviderTimeWeightedRoiTranslator : IStrategyProviderTimeWeightedRoiTranslator
    {
        public ITimeWeightedRoi ToDomain(ProtoJMTWRoiByProvider protoRoiByProvider)
        {
            return new TimeWeightedRoi(
                protoRoiByProvider.Timestamp.GetDateTimeFromMilliseconds(),
                protoRoiByProvider.ProviderTimeWeightedRoi.ToPercentFromServerPercent());
        }
    }
}

/*
 * Maps a ProtoJMTWRoiByProvider message into the ITimeWeightedRoi type that followers also use.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Translators
{
    public interface IStrategyProviderTimeWeightedRoiTranslator
    {
        ITimeWeightedRoi ToDomain(ProtoJMTWRoiByProvider protoRoiByProvider);
    }
}

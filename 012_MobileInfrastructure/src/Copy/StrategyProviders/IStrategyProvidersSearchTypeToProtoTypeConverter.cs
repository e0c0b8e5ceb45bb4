/*
 * Declares a one-way mapping from the domain StrategyProvidersSortingType to the protobuf
 * ProtoJMSearchSortingType; no reverse mapping is declared.
 */
using Mobile.Domain.Copy.StrategyProviders;
using Core.Protobuf.JavaMirror.Messages;

namespace Mobile.Infrastructure.Copy.StrategyProviders
{
    public interface IStrategyProvidersSearchTypeToProtoTypeConverter
    {
        ProtoJMSearchSortingType GetProtoType(StrategyProvidersSortingType strategyProvidersSortingType);
    }
}

/*
 * Maps the app's strategy-provider sorting choice to the matching protobuf search sorting value
 * used in server requests. It holds no state and is exported as transient.
 */
using System;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Copy.StrategyProviders;

[Export(InstanceKind.Transient, typeof(IStrategyProvidersSearchTypeToProtoTypeConverter))]
public class StrategyProvidersSearchTypeToProtoTypeConverter : IStrategyProvidersSearchTypeToProtoTypeConverter
{
    public ProtoJMSearchSortingType GetProtoType(StrategyProvidersSortingType strategyProvidersSortingType)
    {
        // Each of the four known types maps to its ascending variant; for example, Followers
        // becomes StrategyProviderSearchSortByFollowersAsc. Any other value, such as an undefined
        // integer cast to the enum, throws ArgumentOutOfRangeException.
        return strategyProvidersSortingType switch
        {
            StrategyProvidersSortingType.Roi => ProtoJMSearchSortingType
                .StrategyProviderSearchSortByRoiAsc,
            StrategyProvidersSortingType.Profitability => ProtoJMSearchSortingType
                .StrategyProviderSearchSortByProfitabilityAsc,
            StrategyProvidersSortingType.Followers => ProtoJMSearchSortingType.StrategyProviderSearchSortByFollowersAsc,
            StrategyProvidersSortingType.FundsInManagement => ProtoJMSearchSortingType
                .StrategyProviderSearchSortByFundsInManagementAsc,
            _ => throw new ArgumentOutOfRangeException(nameof(strategyProvidersSortingType), strategyProvidersSortingType, null)
        };
    }
}

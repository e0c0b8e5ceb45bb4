/*
 * Eight sort orders for provider search results, giving each sort key an ascending and a
 * descending value.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Order of the strategy provider search results.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ProtoJMSearchSortingType
    {
        /// <summary>
        /// Odd values sort ascending and even ones descending; zero has no name, so an unset field
        /// reads as no listed order.
        /// </summary>
        StrategyProviderSearchSortByRoiAsc = 1,
        StrategyProviderSearchSortByRoiDesc = 2,
        StrategyProviderSearchSortByProfitabilityAsc = 3,
        StrategyProviderSearchSortByProfitabilityDesc = 4,
        StrategyProviderSearchSortByFollowersAsc = 5,
        StrategyProviderSearchSortByFollowersDesc = 6,
        StrategyProviderSearchSortByFundsInManagementAsc = 7,
        StrategyProviderSearchSortByFundsInManagementDesc = 8,
    }
}

/*
 * Typed view over one push's data fields; most values come back as strings, prices and amounts
 * included, while AccountLogin is a nullable int, PositionId and DealId are longs and OrderType is
 * an enum. Several fields have an Is…Received companion that tells whether the field was present,
 * so an absent field can be told apart from an empty one.
 */
using Mobile.Domain.Trade;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications
{
    public interface IPushParser
    {
        /// <summary>
        /// Nullable, so a missing login can come back as null rather than 0.
        /// </summary>
        int? AccountLogin { get; }
        bool IsLive { get; }
        string AccountType { get; }
        string AccountCurrency { get; }
        string TradeSide { get; }
        string SymbolName { get; }
        string ExecutedVolume { get; }
        string ClosePrice { get; }
        string SymbolMeasurementUnits { get; }
        string EntryPrice { get; }
        string LimitPrice { get; }
        string StopPrice { get; }
        /// <summary>
        /// Check this flag before reading OrderType: the enum is a value type and cannot show
        /// absence through null.
        /// </summary>
        bool IsOrderTypeReceived { get; }
        OrderType OrderType { get; }
        string CallName { get; }
        string MarginLevelThreshold { get; }
        string ReachedTime { get; }
        bool IsAlertMessageReceived { get; }
        string AlertMessage { get; }
        string QuoteType { get; }
        string Price { get; }
        string AlertTime { get; }
        string DepositWithdrawalType { get; }
        string DepositAssetName { get; }
        string Amount { get; }
        string NonWithdrawableBonusAmount { get; }
        bool IsDepositType { get; }
        string MixpanelMessage { get; }
        /// <summary>
        /// Read each Received flag before its paired string, because the string alone may not show
        /// whether the field was sent.
        /// </summary>
        bool IsMixpanelTitleReceived { get; }
        string MixpanelTitle { get; }
        bool IsMixpanelRelativeLinkReceived { get; }
        string MixpanelRelativeLink { get; }
        long PositionId { get; }
        long DealId { get; }
        string ImageUrl { get; }
        string MessageTitle { get; }
        string MessageBody { get; }
        string DeepLinkAction { get; }
        string ShortBrokerTitle { get; }
        string InvitedNickname { get; }
        string AccountOwnerNickname { get; }
        string AccountManagerNickname { get; }
        string PlantId { get; }
        string Currency { get; }
        string Equity { get; }
        string FreeMargin { get; }
        /// <summary>
        /// Paired with MarginLevelPercent in the same way as the other Received flags.
        /// </summary>
        bool IsMarginLevelPercentReceived { get; }
        string MarginLevelPercent { get; }
    }
}

namespace Mobile.Domain.Trading.Orders
{
    /// <summary>
    /// Values are implicit, so reordering changes them; Update is the default.
    /// </summary>
    public enum OrderUpdateType
    {
        Update,
        PartialFill,
        ProtectionUpdate = 2,
        Unknown = 3,
        /// <summary>
        /// A fill of an order that stays pending.
        /// </summary>
        Filled = PartialFill,
    }
}

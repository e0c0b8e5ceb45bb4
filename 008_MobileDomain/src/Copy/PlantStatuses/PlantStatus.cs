namespace Mobile.Domain.Copy.PlantStatuses
{
    public enum PlantStatus
    {
        /// <summary>
        /// Demo is member zero, so an unset status reads as Demo, not Unknown.
        /// </summary>
        Demo,
        Full,
        Isolated,
        Guest,
        Unknown,
        /// <summary>
        /// The broker's copy service is inactive: the server reports no known status.
        /// </summary>
        Inactive = Unknown,
        /// <summary>
        /// A plant that may copy only strategies of its own broker.
        /// </summary>
        Provider = Isolated,
        /// <summary>
        /// A plant that cannot copy any strategy.
        /// </summary>
        Recommend = Guest
    }
}

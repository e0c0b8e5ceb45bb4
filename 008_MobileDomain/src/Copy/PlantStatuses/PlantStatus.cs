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
        Unknown
    }
}

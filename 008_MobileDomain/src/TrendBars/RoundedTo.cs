namespace Mobile.Domain.TrendBars
{
    public enum RoundedTo
    {
        /// <summary>
        /// Closest is zero, so unset rounding goes to the closest bar.
        /// </summary>
        Closest,
        Left,
        Right,
        /// <summary>
        /// To whichever neighbour is nearer; a tie goes left.
        /// </summary>
        AutomaticWithPriorityLeft
    }
}

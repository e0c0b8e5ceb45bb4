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
        AutomaticWithPriorityLeft,
        /// <summary>
        /// Names the chart's date/time calculations use: down is the bar on the left, up the bar on
        /// the right, nearest the nearer neighbour.
        /// </summary>
        Down = Left,
        Up = Right,
        Nearest = AutomaticWithPriorityLeft
    }
}

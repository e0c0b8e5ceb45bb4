namespace Mobile.Domain.Symbols
{
    /// <summary>
    /// Both directions take the symbol's digits info, because the ratio between points and pips
    /// depends on it.
    /// </summary>
    public interface IPointsToPipsConverter
    {
        /// <summary>
        /// convert the value in points to the value in pips
        /// </summary>
        /// <param name="digitsInfo">digits info of the symbol</param>
        /// <param name="points">value in points</param>
        /// <returns>value in pips</returns>
        decimal PointsToPips(DigitsInfo digitsInfo, decimal points);

        /// <summary>
        /// convert the value in pips to the value in points
        /// </summary>
        /// <param name="digitsInfo">digits info of the symbol</param>
        /// <param name="pips">value in pips</param>
        /// <returns>value in points</returns>
        decimal PipsToPoints(DigitsInfo digitsInfo, decimal pips);
    }
}

namespace Mobile.Indicators.Attributes
{
    /// <summary>
    /// The group an indicator is listed under. Invisible indicators are only used by other
    /// indicators and never listed.
    /// </summary>
    public enum IndicatorGroupType
    {
        Trend,
        Oscillators,
        Volatility,
        Volume,
        Other,
        [System.ComponentModel.Browsable(false)]
        Invisible
    }
}

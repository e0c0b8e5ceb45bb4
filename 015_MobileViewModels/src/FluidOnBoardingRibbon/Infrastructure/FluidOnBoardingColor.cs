namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    /// <summary>
    /// A theme colour of the ribbon; an item with no theme colour gives a custom colour instead.
    /// </summary>
    public enum FluidOnBoardingColor
    {
        PositiveAccentColor,
        NegativeAccentColor
    }
}

/*
 * Counts how many sides of a quote are present: 0, 1 or 2. A quote with only Bid gives 1.
 */
namespace Mobile.Domain.ChartSource;

public static class ChartQuoteExtensions
{
    public static int GetTickVolume(this ChartQuote chartQuote)
    {
        var tickVolume = 0;
        if (chartQuote.Bid != null)
        {
            tickVolume++;
        }

        if (chartQuote.Ask != null)
        {
            tickVolume++;
        }

        return tickVolume;
    }
}

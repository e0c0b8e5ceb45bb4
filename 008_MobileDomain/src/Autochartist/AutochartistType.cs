/*
 * Three distinct values; TechnicalAnalysis and Support are aliases equal to Channel and KeyLevel.
 */
namespace Mobile.Domain.Autochartist
{
    public enum AutochartistType
    {
        Channel,
        Fibonacci,
        KeyLevel,
        TechnicalAnalysis = Channel,
        Support = KeyLevel,
    }
}

/*
 * Holds period and sub-period labels with their lengths in minutes, set once by the constructor
 * and compared by value as a record.
 */
namespace Mobile.ViewModels.Chart;

public record MarkInfoFormat
{
    public int PeriodLengthMinutes { get; }

    public int SubPeriodLengthMinutes { get; }

    public string Period { get; }

    public string SubPeriod { get; }


    public MarkInfoFormat(string period, string subPeriod, int periodLengthMinutes, int subPeriodLengthMinutes)
    {
        Period = period;
        SubPeriod = subPeriod;
        PeriodLengthMinutes = periodLengthMinutes;
        SubPeriodLengthMinutes = subPeriodLengthMinutes;
    }
}

/*
 * Supplies the local computer's time zone as a string.
 */
namespace Mobile.Domain.Time;

public interface ITimeZoneInfoProvider
{
    string LocalComputerTimeZone { get; }
}

/*
 * Blotter entry recording a sign-in with its application and device, and its location as city, IP
 * address and latitude/longitude.
 */
namespace Mobile.Domain.Blotter.Events
{
    public interface ICtidLoginItem : IBlotterItem
    {
        string Application { get; }
        string Device { get; }
        string City { get; }
        string IpAddress { get; }
        double Latitude { get; }
        double Longitude { get; }
    }
}

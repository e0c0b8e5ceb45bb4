/*
 * Records a login event with the application, device, city, IP address and coordinates, all
 * read-only after construction.
 */
using System; 

namespace Mobile.Domain.Blotter.Events;

public class CtidLoginItem: BlotterItemBase, ICtidLoginItem
{
    public CtidLoginItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, string application, string device, string city, 
        string ipAddress, double latitude, double longitude)
        : base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        Application = application;
        Device = device;
        City = city;
        IpAddress = ipAddress;
        // Latitude and Longitude are non-nullable doubles, so any value passed, including zero, is
        // stored as is.
        Latitude = latitude;
        Longitude = longitude;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.CtidLogin;

    public double Latitude { get; }
    public double Longitude { get; }
    public string Application { get; }
    public string Device { get; }
    public string City { get; }
    public string IpAddress { get; }
}

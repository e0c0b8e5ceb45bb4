/*
 * Holds the details of one sign-in record: application, device, city, client IP and coordinates,
 * with every field optional. The four strings read back as empty when unset and the two
 * coordinates as 0.0. ShouldSerialize methods record whether each field was assigned, so only
 * assigned fields are written, and Reset returns a field to absent. Log passes the strings as
 * values and the coordinates with their presence flags.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Payload of a sign-in record: the application and device used, where the sign-in came from and its coordinates.
    /// </summary>
    [ProtoContract()]
    public class ProtoBlotterUserLoginItem : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Unknown fields read from the wire are held here and written back out.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private string __pbn__AppName;
        [ProtoMember(1, Name = @"appName")]
        public string AppName
        {
            get => __pbn__AppName ?? "";
            set => __pbn__AppName = value;
        }
        public bool ShouldSerializeAppName() => __pbn__AppName != null;
        public void ResetAppName() => __pbn__AppName = null;

        private string __pbn__DeviceName;
        [ProtoMember(2, Name = @"deviceName")]
        public string DeviceName
        {
            get => __pbn__DeviceName ?? "";
            set => __pbn__DeviceName = value;
        }
        public bool ShouldSerializeDeviceName() => __pbn__DeviceName != null;
        public void ResetDeviceName() => __pbn__DeviceName = null;

        private string __pbn__City;
        [ProtoMember(3, Name = @"city")]
        public string City
        {
            get => __pbn__City ?? "";
            set => __pbn__City = value;
        }
        public bool ShouldSerializeCity() => __pbn__City != null;
        public void ResetCity() => __pbn__City = null;

        /// <summary>
        /// Stored as a plain string; nothing here parses or checks the address.
        /// </summary>
        private string __pbn__ClientIp;
        [ProtoMember(4, Name = @"clientIp")]
        public string ClientIp
        {
            get => __pbn__ClientIp ?? "";
            set => __pbn__ClientIp = value;
        }
        public bool ShouldSerializeClientIp() => __pbn__ClientIp != null;
        public void ResetClientIp() => __pbn__ClientIp = null;

        /// <summary>
        /// Presence matters here because 0.0 is a real latitude: unset and an assigned 0.0 both
        /// read 0.0, and only ShouldSerializeLatitude separates them.
        /// </summary>
        private double? __pbn__Latitude;
        [ProtoMember(5, Name = @"latitude")]
        public double Latitude
        {
            get => __pbn__Latitude.GetValueOrDefault();
            set => __pbn__Latitude = value;
        }
        public bool ShouldSerializeLatitude() => __pbn__Latitude != null;
        public void ResetLatitude() => __pbn__Latitude = null;

        /// <summary>
        /// Set independently of Latitude, so a record can carry one coordinate without the other;
        /// nothing checks ranges such as -180 to 180.
        /// </summary>
        private double? __pbn__Longitude;
        [ProtoMember(6, Name = @"longitude")]
        public double Longitude
        {
            get => __pbn__Longitude.GetValueOrDefault();
            set => __pbn__Longitude = value;
        }
        public bool ShouldSerializeLongitude() => __pbn__Longitude != null;
        public void ResetLongitude() => __pbn__Longitude = null;

        public void Log(IProtoLogBuilder builder)
        {
            // Coordinates get presence flags and the strings do not, so an unset city reaches the
            // builder as an empty string.
            builder.Property(AppName, nameof(AppName))
                .Property(DeviceName, nameof(DeviceName))
                .Property(City, nameof(City))
                .Property(ClientIp, nameof(ClientIp))
                .Property(Latitude, ShouldSerializeLatitude(), nameof(Latitude))
                .Property(Longitude, ShouldSerializeLongitude(), nameof(Longitude));
        }
    }
}

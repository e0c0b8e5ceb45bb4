/*
 * A protobuf-net response that carries five optional strings besides its payload type: IpAddress,
 * ContinentCode, ContinentName, CountryIsoCode and CountryName. Each string follows the same
 * pattern. A nullable backing field records presence, the getter turns null into an empty string,
 * a ShouldSerialize method reports presence, and a Reset method clears it. Callers therefore never
 * read null, but they must call ShouldSerializeX to tell an absent value from an empty one.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCHGeoIpCountryRes : IExtensible, IHasPayloadType
    {
        /// <summary>
        /// Holds undeclared incoming fields; the store is created only when createIfMissing is
        /// true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_GEO_IP_COUNTRY_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset value reads as CH_GEO_IP_COUNTRY_RES and is not written.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_GEO_IP_COUNTRY_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"ipAddress")]
        [DefaultValue("")]
        public string IpAddress
        {
            // The getter never returns null. Unset reads as "" and is not serialized, but
            // assigning "" explicitly makes ShouldSerializeIpAddress true, so an empty field 2 is
            // written. Assigning null has the same effect as ResetIpAddress.
            get => __pbn__IpAddress ?? "";
            set => __pbn__IpAddress = value;
        }
        /// <summary>
        /// This reports whether a value was assigned, not whether the value is non-empty.
        /// </summary>
        public bool ShouldSerializeIpAddress() => __pbn__IpAddress != null;
        public void ResetIpAddress() => __pbn__IpAddress = null;
        private string __pbn__IpAddress;

        [ProtoMember(3, Name = @"continentCode")]
        [DefaultValue("")]
        public string ContinentCode
        {
            // This uses the same null-to-empty pattern as IpAddress: unset reads as "" and is
            // omitted from the output.
            get => __pbn__ContinentCode ?? "";
            set => __pbn__ContinentCode = value;
        }
        public bool ShouldSerializeContinentCode() => __pbn__ContinentCode != null;
        public void ResetContinentCode() => __pbn__ContinentCode = null;
        private string __pbn__ContinentCode;

        [ProtoMember(4, Name = @"continentName")]
        [DefaultValue("")]
        public string ContinentName
        {
            // An unset value reads as "" and is omitted. An explicit "" is still written as field
            // 4.
            get => __pbn__ContinentName ?? "";
            set => __pbn__ContinentName = value;
        }
        public bool ShouldSerializeContinentName() => __pbn__ContinentName != null;
        public void ResetContinentName() => __pbn__ContinentName = null;
        private string __pbn__ContinentName;

        [ProtoMember(5, Name = @"countryIsoCode")]
        [DefaultValue("")]
        public string CountryIsoCode
        {
            // Reading "" here does not mean the field was absent; ShouldSerializeCountryIsoCode is
            // the presence test.
            get => __pbn__CountryIsoCode ?? "";
            set => __pbn__CountryIsoCode = value;
        }
        public bool ShouldSerializeCountryIsoCode() => __pbn__CountryIsoCode != null;
        public void ResetCountryIsoCode() => __pbn__CountryIsoCode = null;
        private string __pbn__CountryIsoCode;

        [ProtoMember(6, Name = @"countryName")]
        [DefaultValue("")]
        public string CountryName
        {
            // An unset value reads as "". Assigning null clears presence just as ResetCountryName
            // does.
            get => __pbn__CountryName ?? "";
            set => __pbn__CountryName = value;
        }
        public bool ShouldSerializeCountryName() => __pbn__CountryName != null;
        public void ResetCountryName() => __pbn__CountryName = null;
        private string __pbn__CountryName;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}

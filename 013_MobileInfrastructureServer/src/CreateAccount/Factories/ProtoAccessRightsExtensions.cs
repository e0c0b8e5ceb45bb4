/*
 * Maps access rights in both directions between protobuf enums and the domain TraderAccessRights.
 * The two directions treat unknown values differently. The inbound mapping falls back to NoLogin
 * through HandleUnknownEnumValue, while the outbound mapping throws. Each direction covers the
 * same four values: FullAccess, CloseOnly, ReadOnly and NoLogin.
 */
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Traders;
using Mobile.Infrastructure.Server.Services;
using System;

namespace Mobile.Infrastructure.Server.CreateAccount.Factories
{
    public static class ProtoAccessRightsExtensions
    {
        /// <summary>
        /// A value outside the four known cases does not throw. It is passed to
        /// HandleUnknownEnumValue with NoLogin as the fallback, so an unknown value from the server
        /// maps to the most restrictive right.
        /// </summary>
        public static TraderAccessRights ToDomainAccessRights(this ProtoAccessRights proto)
        {
            switch (proto)
            {
                case ProtoAccessRights.FullAccess:
                    return TraderAccessRights.FullAccess;
                case ProtoAccessRights.CloseOnly:
                    return TraderAccessRights.CloseOnly;
                case ProtoAccessRights.ReadOnly:
                    return TraderAccessRights.ReadOnly;
                case ProtoAccessRights.NoLogin:
                    return TraderAccessRights.NoLogin;

                default:
                    return proto.HandleUnknownEnumValue(TraderAccessRights.NoLogin, nameof(ProtoAccessRightsExtensions));
            }
        }

        /// <summary>
        /// This direction builds outgoing requests, so an unmapped domain value throws
        /// ArgumentOutOfRangeException before anything is sent.
        /// </summary>
        public static ProtoCHTraderAccountAccessRights ToProtoCHAccessRights(this TraderAccessRights domain)
        {
            switch (domain)
            {
                case TraderAccessRights.FullAccess:
                    return ProtoCHTraderAccountAccessRights.ChFullAccess;
                case TraderAccessRights.CloseOnly:
                    return ProtoCHTraderAccountAccessRights.ChCloseOnly;
                case TraderAccessRights.ReadOnly:
                    return ProtoCHTraderAccountAccessRights.ChReadOnly;
                case TraderAccessRights.NoLogin:
                    return ProtoCHTraderAccountAccessRights.ChNoLogin;

                default:
                    throw new ArgumentOutOfRangeException(nameof(domain));
            }
        }
    }
}

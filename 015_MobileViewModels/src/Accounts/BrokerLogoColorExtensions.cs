/*
 * Maps each broker logo color to a fixed ARGB value for display. Every case passes 255 as the
 * first argument to Argb.From, and the other three arguments differ per color.
 */
using System;
using Core.Tools.System;
using Mobile.Domain.Broker;

namespace Mobile.ViewModels.Accounts
{
    public static class BrokerLogoColorExtensions
    {
        public static Argb ToArgb(this BrokerLogoColor value)
        {
            switch (value)
            {
                case BrokerLogoColor.Red:
                    return Argb.From(255, 255, 55, 95);

                case BrokerLogoColor.Purple:
                    return Argb.From(255, 191, 90, 242);

                case BrokerLogoColor.Indigo:
                    return Argb.From(255, 94, 92, 230);

                case BrokerLogoColor.Blue:
                    return Argb.From(255, 10, 132, 255);

                case BrokerLogoColor.Green:
                    return Argb.From(255, 50, 215, 75);

                case BrokerLogoColor.Orange:
                    return Argb.From(255, 255, 159, 10);

                case BrokerLogoColor.Gray:
                    return Argb.From(255, 142, 142, 147);

                default:
                    // An undefined enum value, such as an integer cast to BrokerLogoColor, throws
                    // with that value attached, so each new color needs a case here.
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}

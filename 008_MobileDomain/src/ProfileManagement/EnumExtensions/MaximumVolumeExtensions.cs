/*
 * Maps each MaximumVolume value to its localized display text from MobileStrings.
 */
using System;
using Mobile.Domain.ProfileManagement.Enums;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.ProfileManagement.EnumExtensions
{
    public static class MaximumVolumeExtensions
    {
        public static string ToText(this MaximumVolume maximumVolume)
        {
            switch (maximumVolume)
            {
                case MaximumVolume.Euro10K:
                    return MobileStrings.ProfileManagement_Euro10K;
                case MaximumVolume.Euro13K:
                    return MobileStrings.ProfileManagement_Euro13K;
                case MaximumVolume.Euro30K:
                    return MobileStrings.ProfileManagement_Euro30K;
                // Any value outside the three listed cases throws ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(nameof(maximumVolume), maximumVolume, null);
            }
        }
    }
}

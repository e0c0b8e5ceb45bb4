/*
 * Maps each magnet mode to its display name and to the alert icon that announces it. Both switches
 * cover Disabled, Weak and Strong; any other value throws ArgumentOutOfRangeException carrying the
 * value. MagnetTypeToStringConverter uses ToDisplayName for bindings.
 */
using System;
using Mobile.Domain.Drawings.Magnet;
using Mobile.ViewModels.Controls.Alerts;

namespace Mobile.ViewModels.Extensions
{
    /// <summary>
    /// How a magnet mode is named and which icon announces it when the user switches to it.
    /// </summary>
    public static class MagnetTypeExtensions
    {
        /// <summary>
        /// The names are fixed English strings, not localized. An undefined value cast to
        /// MagnetType throws instead of giving an empty string.
        /// </summary>
        public static string ToDisplayName(this MagnetType magnetType) =>
            magnetType switch
            {
                MagnetType.Disabled => "Magnet off",
                MagnetType.Weak => "Weak magnet",
                MagnetType.Strong => "Strong magnet",
                _ => throw new ArgumentOutOfRangeException(nameof(magnetType), magnetType, null)
            };

        /// <summary>
        /// Picks one AlertMessageIcon per mode. A mode added without an icon here throws at
        /// runtime.
        /// </summary>
        public static AlertMessageIcon ToAlertIcon(this MagnetType magnetType) =>
            magnetType switch
            {
                MagnetType.Disabled => AlertMessageIcon.MagnetDisabled,
                MagnetType.Weak => AlertMessageIcon.MagnetWeak,
                MagnetType.Strong => AlertMessageIcon.MagnetStrong,
                _ => throw new ArgumentOutOfRangeException(nameof(magnetType), magnetType, null)
            };
    }
}

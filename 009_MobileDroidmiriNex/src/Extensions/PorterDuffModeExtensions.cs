/*
 * Translates the shared PorterDuffMode into Android's PorterDuff.Mode, one to one for the six
 * named modes. Any other value falls through to Clear, which erases the drawn area.
 */
using Android.Graphics;
using Mobile.Views.Canvas;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class PorterDuffModeExtensions
    {
        public static PorterDuff.Mode ToAndroidMode(this PorterDuffMode mode) => mode switch
        {
            PorterDuffMode.Source => PorterDuff.Mode.Src,
            PorterDuffMode.SourceOver => PorterDuff.Mode.SrcOver,
            PorterDuffMode.SourceIn => PorterDuff.Mode.SrcIn,
            PorterDuffMode.Destination => PorterDuff.Mode.Dst,
            PorterDuffMode.DestinationOver => PorterDuff.Mode.DstOver,
            PorterDuffMode.DestinationIn => PorterDuff.Mode.DstIn,
            _ => PorterDuff.Mode.Clear,
        };
    }
}

namespace Mobile.ViewModels.Extensions
{
    /// <summary>
    /// Converts device-independent units (diu, dp) to physical pixels. The platform sets
    /// PixelsPerDiu from the display density when the app starts; until then one diu is one pixel.
    /// </summary>
    public static class ScaleExtensions
    {
        private static double _pixelsPerDiu = 1;

        public static double PixelsPerDiu
        {
            get => _pixelsPerDiu;
            set
            {
                if (value <= 0 || double.IsNaN(value) || double.IsInfinity(value))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The display density must be a positive number.");
                }

                _pixelsPerDiu = value;
            }
        }

        public static double ToPixels(this double diu) => diu * PixelsPerDiu;

        public static double ToPixels(this int diu) => diu * PixelsPerDiu;

        public static double ToPixels(this float diu) => diu * PixelsPerDiu;

        public static float ToPixelsFloat(this double diu) => (float)ToPixels(diu);

        public static float ToPixelsFloat(this int diu) => (float)ToPixels(diu);

        public static float ToPixelsFloat(this float diu) => (float)ToPixels(diu);

        /// <summary>
        /// Inverse of ToPixels: physical pixels to device-independent units.
        /// </summary>
        public static double ToDiu(this double pixels) => pixels / PixelsPerDiu;

        public static double ToDiu(this float pixels) => pixels / PixelsPerDiu;
    }
}

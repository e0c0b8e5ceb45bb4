using Android.App;

namespace Mobile.Droid.miriNex.Views.Chart
{
   /// <summary>
   /// GetDimension returns pixels for the current density and is read on each call, without
   /// caching.
   /// </summary>
   public static class DefaultLineWidthProvider
   {
      /// <summary>
      /// Возвращает ширину линий по умолчанию (в пикселах).
      /// </summary>
      public static float GetDefaultLineWidthInPixels()
      {
         return Application.Context.Resources.GetDimension(Resource.Dimension.settings_line_width_default);
      }
   }
}

namespace Mobile.Views.TrendBars
{
    /// <summary>
    /// Draws the visible trend bars of a chart onto the canvas given in the drawing arguments.
    /// </summary>
    public interface ITrendBarsDrawer
    {
        void Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs);
    }
}

using System;

namespace Mobile.Droid.miriNex.Views.Chart
{
    /// <summary>
    /// A view whose size others follow: SizeChanged is raised after Width and Height change.
    /// </summary>
    public interface IViewWithSize
    {
        event Action SizeChanged;

        int Width { get; }

        int Height { get; }
    }
}

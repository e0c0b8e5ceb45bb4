/*
 * A view that exposes integer width and height and a size-changed event.
 */
using System;

namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface IViewWithSize : IView
{
    int Width { get; }
    int Height { get; }
    event Action SizeChanged;
}

/*
 * Builds a new colour-area view model around the given model on every call, sharing no state
 * between them.
 */
using Core.Container;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.ColorArea;

[Export(typeof(IColorAreaViewModelFactory))]
public class ColorAreaViewModelFactory : IColorAreaViewModelFactory
{
    public IColorAreaViewModel Create(IColorArea colorArea) => new ColorAreaViewModel(colorArea);
}

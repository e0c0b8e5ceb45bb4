/*
 * Wraps an IColorArea model in a view model.
 */
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.ColorArea;

public interface IColorAreaViewModelFactory
{
    IColorAreaViewModel Create(IColorArea colorArea);
}

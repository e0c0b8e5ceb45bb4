/*
 * Creates a color scale without arguments.
 */
namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public interface IColorScaleFactory
{
    IColorScale Create();
}

/*
 * Creates a new color area model without arguments.
 */
namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public interface IColorAreaFactory
{
    IColorArea Create();
}

/*
 * Selects the red, green or blue channel; alpha has no member.
 */
namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public enum ColorPart
{
    Red,
    Green,
    Blue
}

/*
 * Switches a card between showing ROI and showing equity.
 */
namespace Mobile.ViewModels.Apps.CopyApp;

public enum RoiCardMode
{
    Roi = 0,
    Equity = 1
}

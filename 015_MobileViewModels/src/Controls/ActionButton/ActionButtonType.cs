/*
 * Identifies the action an action button performs, from creating an order to adding a chart.
 */
namespace Mobile.ViewModels.Controls.ActionButton;

public enum ActionButtonType
{
    CreateOrder,
    SetPriceAlert,
    AddIndicator,
    AddDrawing,
    AddNewsFilter,
    AddChart
}

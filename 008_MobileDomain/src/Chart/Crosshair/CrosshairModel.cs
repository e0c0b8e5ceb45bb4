/*
 * Holds one crosshair's state. Update activates it and stores bar index, price and panel id.
 * Deactivate clears only the active flag and keeps the last position. Both raise Updated
 * afterward.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.Chart.Crosshair;

internal class CrosshairModel : ICrosshairModel
{
    public bool IsActive { get; private set; }

    public int XIndex { get; private set; }

    public double Price { get; private set; }

    public string PanelId { get; private set; } = null!;

    public event Action? Updated;

    public void Update(int xIndex, double price, string panelId)
    {
        IsActive = true;
        XIndex = xIndex;
        Price = price;
        PanelId = panelId;

        Updated.Raise();
    }

    public void Deactivate()
    {
        IsActive = false;
        Updated.Raise();
    }
}

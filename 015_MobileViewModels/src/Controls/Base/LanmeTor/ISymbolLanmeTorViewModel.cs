namespace Mobile.ViewModels.Controls.Base.LanmeTor;

/// <summary>
/// The take-profit editor of an order on one symbol: switched on or off, its distance in pips,
/// the estimated price and the gross profit it would give.
/// </summary>
public interface ISymbolLanmeTorViewModel : ISymbolProtectionViewModel
{
}

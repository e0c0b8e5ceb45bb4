namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// Where the app goes after an order was placed.
/// </summary>
public enum AfterPlaceOrderNavigationAction
{
	/// <summary>
	/// Closes the order page and returns to the page it was opened from.
	/// </summary>
	NavigateBack,
	/// <summary>
	/// Opens the orders tab, where the new pending order shows.
	/// </summary>
	NavigateToOrders
}

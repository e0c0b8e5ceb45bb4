/*
 * Validatable form state for a new price alert: a symbol selector with quotes, spot price and its
 * type, condition, pip size and digits, a comment with a length cap, a popup flag and the
 * navigation command that creates the alert.
 */
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.SymbolSelector;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;

public interface ICreateNewAlertContentViewModel : IViewModelWithValidation
{
	ISymbolSelectorViewModelWithQuotes SymbolSelectorViewModel { get; }
	SpotPriceType SpotPriceType { get; set; }
	decimal PipSize { get; }
	int Digits { get; }
	ConditionType ConditionType { get; set; }
	decimal SpotPrice { get; set; }
	bool ShowPopup { get; set; }
	string Comment { get; set; }
	/// <summary>
	/// Upper bound on the length of Comment.
	/// </summary>
	int CommentMaxLength { get; }
	INavigationCommand CreateAlertCommand { get; }
	bool AccountIsSharedWithMe { get; }

	/// <summary>
	/// Returns the alert in the form used for deep links.
	/// </summary>
	IPriceAlertForDeepLink GetPriceAlertForDeepLink();
}

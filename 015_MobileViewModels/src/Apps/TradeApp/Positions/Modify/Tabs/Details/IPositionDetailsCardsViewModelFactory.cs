/*
 * Builds the cards of a position's details tab. Every method takes the same IPosition and returns
 * one separate card view model.
 */
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details
{
	public interface IPositionDetailsCardsViewModelFactory
	{
		/// <summary>
		/// Returns the unrealized PnL card view model for the position.
		/// </summary>
		IPositionDetailsUnrealizedPnLCardViewModel CreateUnrealizedCommissionsCard(IPosition position);

		IPositionDetailsProtectionsCardViewModel CreateProtectionsCard(IPosition position);

		IPositionDetailsInfoCardViewModel CreateInfoCard(IPosition position);

		IPositionDetailsAdditionalInfoCardViewModel CreateAdditionalInfoCard(IPosition position);

		IPositionDetailsProfitCardViewModel CreateProfitCard(IPosition position);
	}
}

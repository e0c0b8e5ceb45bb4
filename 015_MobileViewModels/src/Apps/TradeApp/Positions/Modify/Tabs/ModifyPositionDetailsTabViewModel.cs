/*
 * Builds the five cards of the Details tab from the position context's value through the cards
 * factory, then starts the profit card's one-time load with a private cancellation token. The tab
 * owns the token and the cards. Dispose first cancels the token, so a load still running returns
 * without updating its card, then disposes the token, each card and finally the base.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

/// <summary>
/// Details tab of the modify-position screen: five read-only cards of the position, each built by
/// the cards factory and owned by this tab.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ModifyPositionDetailsTabViewModel))]
public sealed class ModifyPositionDetailsTabViewModel : TabViewModel, IModifyPositionTabViewModel
{
	/// <summary>
	/// Created and owned here. Only its public token is handed to the profit card's load.
	/// </summary>
	private readonly IPrivateCancellationToken _cancellationToken;

	public ModifyPositionDetailsTabViewModel(IPositionContext positionContext,
		IPositionDetailsCardsViewModelFactory positionDetailsCardsViewModelFactory,
		IPrivateCancellationTokenFactory privateCancellationTokenFactory)
	{
		// Read once, so the cards are built for this position and are not rebuilt if the context
		// changes later.
		var position = positionContext.Value;
		InfoCard = positionDetailsCardsViewModelFactory.CreateInfoCard(position);
		ProtectionsCard = positionDetailsCardsViewModelFactory.CreateProtectionsCard(position);
		UnrealizedPnLCard = positionDetailsCardsViewModelFactory.CreateUnrealizedCommissionsCard(position);
		ProfitCard = positionDetailsCardsViewModelFactory.CreateProfitCard(position);
		AdditionalInfoCard = positionDetailsCardsViewModelFactory.CreateAdditionalInfoCard(position);

		// The realized profit is loaded once; Dispose cancels a load still running.
		_cancellationToken = privateCancellationTokenFactory.Create();
		// The task is discarded, so the constructor returns at once and the profit card shows
		// dashes until the load completes.
		_ = ProfitCard.InitializeAsync(_cancellationToken.PublicToken);
	}

	public override string AnalyticScreenId => AnalyticScreen.ModifyPositionDetails;

	public override string Title => MobileStrings.Info;

	public IPositionDetailsInfoCardViewModel InfoCard { get; }

	public IPositionDetailsProtectionsCardViewModel ProtectionsCard { get; }

	public IPositionDetailsUnrealizedPnLCardViewModel UnrealizedPnLCard { get; }

	public IPositionDetailsProfitCardViewModel ProfitCard { get; }

	public IPositionDetailsAdditionalInfoCardViewModel AdditionalInfoCard { get; }

	public override void Dispose()
	{
		// Cancel comes before Dispose so the running load sees the cancellation.
		_cancellationToken.Cancel();
		_cancellationToken.Dispose();
		// The cards were created in the constructor, so this tab disposes them.
		InfoCard.Dispose();
		ProtectionsCard.Dispose();
		UnrealizedPnLCard.Dispose();
		ProfitCard.Dispose();
		AdditionalInfoCard.Dispose();
		base.Dispose();
	}
}

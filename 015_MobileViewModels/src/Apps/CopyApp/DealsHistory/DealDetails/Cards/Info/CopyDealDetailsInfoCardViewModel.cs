/*
 * Fills the shared deal details info card from a copy deal. The deal id, status, resulting
 * position and channel are captured once in the constructor. Requesting order, position impact,
 * label, comment and both offset lists are fixed as empty and hidden, because the copy deal
 * supplies none of them.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using JetBrains.Annotations;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Deals;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails;
using Mobile.ViewModels.DealDetails.Info;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Info;

public sealed class CopyDealDetailsInfoCardViewModel : ViewModel, IDealDetailsInfoCardViewModel, IViewModel, IDisposable
{
    public string DealID { get; }

	public string StatusString { get; }

	public DealStatus StatusValue { get; }

    [UsedImplicitly]
	public string RequestingOrder => string.Empty;

    [UsedImplicitly]
	public bool IsRequestingOrderVisible => false;

    [UsedImplicitly]
	public string ResultingPosition { get; }

    [UsedImplicitly]
	public string PositionImpact => string.Empty;

    [UsedImplicitly]
	public bool IsPositionImpactVisible => false;

    [UsedImplicitly]
	public string Channel { get; }

	public bool IsChannelVisible { get; }

    [UsedImplicitly]
	public string Label => string.Empty;

    [UsedImplicitly]
	public string Comment => string.Empty;

    [UsedImplicitly]
	public bool AreLabelAndCommentVisible => false;

    [UsedImplicitly]
	public IDealOffsetCollectionViewModel ClosedByDealsViewModel => DealOffsetCollectionViewModel.Empty;

    [UsedImplicitly]
	public IDealOffsetCollectionViewModel ClosingDealsViewModel => DealOffsetCollectionViewModel.Empty;

    [UsedImplicitly]
	public bool AreClosingDealsVisible => false;

    [UsedImplicitly]
	public bool AreClosedByDealsVisible => false;

	public CopyDealDetailsInfoCardViewModel(ICopyDeal deal, IDealDetailsFieldsVisibilityProvider dealDetailsFieldsVisibilityProvider)
	{
		// The deal id is inserted into the localized DID0 pattern. The position id below is
		// formatted the same way with PID0.
		DealID = string.Format(UniversalStrings.DID0, deal.DealId);
		// StatusString is the enum member name from ToString, not a localized text. StatusValue
		// keeps the raw value.
		StatusString = deal.DealStatus.ToString();
		StatusValue = deal.DealStatus;
		ResultingPosition = string.Format(UniversalStrings.PID0, deal.PositionId);
		Channel = deal.Channel;
		// Channel visibility is read once here, so later changes in the provider do not reach this
		// card.
		IsChannelVisible = dealDetailsFieldsVisibilityProvider.IsChannelVisible;
	}

	public override void Dispose()
	{
		// Both offset properties return DealOffsetCollectionViewModel.Empty, so these calls
		// dispose that shared instance.
		ClosedByDealsViewModel.Dispose();
		ClosingDealsViewModel.Dispose();
		base.Dispose();
	}
}

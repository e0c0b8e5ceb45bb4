using System;
using Mobile.ViewModels.DealDetails.Volume;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails.Cards.Volume;

/// <summary>
/// The volume card of a copy deal's details.
/// </summary>
public interface ICopyDealDetailsVolumeCardViewModel : IDealDetailsVolumeCardViewModel, IDisposable
{
}

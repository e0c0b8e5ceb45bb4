using System;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.Autochartists.Details;

/// <summary>
/// The screen with the details of one Autochartist pattern.
/// </summary>
public interface IAutochartistDetailsViewModel : INavigatableViewModel, IDisposable
{
}

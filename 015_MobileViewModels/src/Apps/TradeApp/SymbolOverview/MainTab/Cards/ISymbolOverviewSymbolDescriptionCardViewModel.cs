/*
 * Overview card with HTML description text, an image as raw bytes, and separate visibility flags
 * for the card and for the image.
 */
using Core.Binding.Core;
using Mobile.Domain.Async;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewSymbolDescriptionCardViewModel : ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged
{
	bool IsVisible { get; }
	string DescriptionHtml { get; }
	byte[] ImageByteArray { get; }
	bool IsImageVisible { get; }
}

/*
 * One selectable time frame option: its name, whether it is selected, and the command that a click
 * runs.
 */
using Core.Binding.Core;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists
{
	public interface IAutochartistTimeFrameViewModel : INotifyPropertyChanged, IDisposable
	{
		string Name { get; }
		bool IsSelected { get; }
		IMobileCommand ClickCommand { get; }
	}
}

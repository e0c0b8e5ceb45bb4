/*
 * Optional action on a position: a visibility flag, label text and a navigation command.
 */
using System;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Trade;

public interface IPositionActionViewModel : IDisposable
{
    bool IsVisible { get; }

    string Text { get; }

    INavigationCommand Command { get; }
}

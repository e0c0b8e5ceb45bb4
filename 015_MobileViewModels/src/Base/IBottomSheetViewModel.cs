/*
 * Navigatable, disposable bottom sheet that exposes a close command.
 */
using System;
using Core.Binding.Core;

namespace Mobile.ViewModels.Base;

public interface IBottomSheetViewModel : INavigatableViewModel, IDisposable
{
    IMobileCommand CloseCommand { get; }
}

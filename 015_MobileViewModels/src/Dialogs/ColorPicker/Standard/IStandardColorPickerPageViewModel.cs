/*
 * Page contract wrapping a standard colour picker with apply and cancel commands, a title and an
 * analytic id. CancelCommand, unlike ApplyCommand, can be set, and SetColorOwner accepts null.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.System;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ColorPicker.Standard;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Standard;

public interface IStandardColorPickerPageViewModel : IInitializableViewModel, IDisposable
{
    string AnalyticScreenId { get; }
    IStandardColorPickerViewModel StandardColorPickerViewModel { get; }
    IMobileCommand ApplyCommand { get; }
    string Title { get; }
    IMobileCommand CancelCommand { get; set; }
    void SetColorOwner(IColorOwner? colorOwner);
}

/*
 * Contract for a colour parameter row: the current Argb and the colours offered for selection. It
 * adds change notification, disposal and the IColorOwner members, which let the row act as the
 * owner of a picked colour.
 */
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.System;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Settings.Parameters;

public interface IColorRowParameterViewModel : IViewModel, INotifyPropertyChanged, IDisposable, IColorOwner
{
	Argb Argb { get; }
	IEnumerable<IColorViewModel> SelectableColors { get; }
}

/*
 * An editable level of a drawing: whether it is shown, its percentage, its line dash and width
 * with their allowed bounds, and its colour. Change notification lets a bound view follow edits.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings.Levels;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Tools.System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

public interface IExtendedDrawingLevelViewModel : IDrawingLevelViewModel, INotifyPropertyChanged
{
    bool IsDisplayed { get; set; }
    double Percentage { get; set; }
    int LineDash { get; set; }
    /// <summary>
    /// These are read-only bounds for LineDash, so an editor can limit its picker to them.
    /// </summary>
    int MinLineDash { get; }
    int MaxLineDash { get; }
    int LineWidth { get; set; }
    int MinLineWidth { get; }
    int MaxLineWidth { get; }
    Argb Argb { get; set; }
}

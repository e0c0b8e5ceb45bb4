/*
 * Title provider that adds an optional badge text.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Base;

public interface ITitleAndBadgeProvider : ITitleProvider, INotifyPropertyChanged
{
    string? BadgeText { get; }
}

using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.CheckBoxTree;

/// <summary>
/// Common base of every node of a check box tree: groups and the items inside them.
/// </summary>
public interface ICheckBoxTreeViewModel : INotifyPropertyChanged, IDisposable
{
}

/*
 * Non-generic picker contract for binding. It exposes the item Type, the untyped item source and
 * selection, a multiple-choice flag, a footer context and an apply command. SelectedItem is an
 * object, so views can bind without knowing TResult.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.PickerPage
{
    public interface IPickerViewModel : INavigatableViewModel, IAnalyticIdProvider
    {
        Type ItemType { get; }
        IEnumerable ItemsSource { get; }
        object SelectedItem { get; set; }
        bool IsMultipleChoice { get; }
        INotifyPropertyChanged FooterDataContext { get; }
        IMobileCommand ApplyCommand { get; }
    }
}

/*
 * Describes a blotter filter settings screen. It has a loading flag, an all-items check-box group
 * that is null until loaded, captions for select-all and deselect-all, an apply command and a back
 * handler. ApplyCommand alone has a public setter, so whoever holds the interface can replace the
 * command.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Async;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Blotter.Filter.Update;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Filter.Options;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Blotter.Filter.SymbolAliases;

public interface IBlotterFilterSettingsViewModel : INotifyPropertyChanged, IDisposable
{
    IMobileCommand ApplyCommand { get; set; }
    bool IsLoading { get; }
    ICheckBoxTreeGroupViewModel? AllItemsGroupViewModel { get; }
    string SelectAllCaption { get; }
    string DeselectAllCaption { get; }
    string Title { get; }
    void HandleBackPressed();
}

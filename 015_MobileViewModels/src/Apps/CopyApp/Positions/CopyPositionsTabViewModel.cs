/*
 * The positions tab of the copy app: it shows the open positions a loader brings and reports
 * loading until the loader is ready. The loader and the toolbar items come from factories called
 * once in the constructor. The tab owns both, and Dispose releases them together with the
 * collection built over the loader's items.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.CopyApp.Positions;

/// <summary>
/// The open positions that the tab's loader brings, loading until it is ready; the toolbar items come from the caller.
/// </summary>
[Export(InstanceKind.Transient, typeof(ICopyPositionsTabViewModel))]
public sealed class CopyPositionsTabViewModel : TabViewModel, ICopyPositionsTabViewModel
{
    private readonly ICopyPositionLoader _loader;
    private readonly IReadOnlyCollection<IToolbarItemViewModel> _toolbarItems;
    private readonly ICalculatedField<bool> _isLoading;

    public CopyPositionsTabViewModel(Func<ICopyPositionLoader> loaderFactory, Func<IReadOnlyCollection<IToolbarItemViewModel>> toolbarItemsFactory,
        IViewModelCollectionFactory viewModelCollectionFactory)
    {
        _loader = loaderFactory();
        _toolbarItems = toolbarItemsFactory();
        // The identity projection makes each row the loader's own position object, so the
        // collection simply mirrors the loader's list.
        Positions = viewModelCollectionFactory.Create(_loader.Items, position => position);
        // IsLoading is the negation of the loader's IsReady, recomputed when IsReadyChanged fires.
        _isLoading = CalculatedFields.CreateCalculatedField(this, nameof(IsLoading), () => !_loader.IsReady);
        _loader.IsReadyChanged += _isLoading.Refresh;
    }

    public IViewModelCollection<ICIdPosition> Positions { get; }

    public bool IsLoading => _isLoading.Value;

    public override string Title => MobileStrings.Positions;

    public override string AnalyticScreenId => "CopyPositions";

    public override IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => _toolbarItems;

    public override void Dispose()
    {
        // Unsubscribing first keeps a late IsReadyChanged from refreshing the field during
        // teardown. The collection is disposed before the loader whose items it wraps.
        _loader.IsReadyChanged -= _isLoading.Refresh;
        Positions.Dispose();
        _loader.Dispose();
        foreach (var item in _toolbarItems) item.Dispose();
        base.Dispose();
    }
}

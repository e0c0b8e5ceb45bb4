/*
 * Builds the indicator lists from the registry. The grouped list has one group per
 * IndicatorGroupType taken from the enum's attribute objects, with items sorted by name, and a
 * recently used group is placed first when there are any recent items. The plain list copies all
 * registry metadata and is used for text filtering. Groups are created even when no indicator
 * belongs to them, in which case they get an empty item array. Metadata whose group matches none
 * of the listed types shows up only in the plain list and the recently used group.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.Domain.Repositories.Collections;
using Mobile.Indicators.Attributes;
using Mobile.Tools.Reflection.Attributes;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Core.Tools.Extensions;
using Mobile.Domain.TestInstrumentation;
using MemoryTrackingObject = Mobile.Domain.TestInstrumentation.MemoryTrackingObject;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

[Export(InstanceKind.None, typeof(IIndicatorCollectionFactory))]
public class IndicatorCollectionFactory: MemoryTrackingObject, IIndicatorCollectionFactory
{
    /// <summary>
    /// Only attribute object values that are IndicatorGroupType are kept, and their order sets the
    /// group order. The array is computed once per type, not per call.
    /// </summary>
    private static readonly IndicatorGroupType[] _indicatorGroupTypes = typeof(IndicatorGroupType).GetEnumAttributeObjects().Select(_ => _.Value).OfType<IndicatorGroupType>().ToArray();
    private readonly IIndicatorRegistry _indicatorRegistry;
    private readonly IRecentlyUsedIndicatorsService _recentlyUsedIndicatorsService;
    private readonly IIndicatorTreeViewModelFactory _viewModelFactory;

    public IndicatorCollectionFactory(IIndicatorRegistry indicatorRegistry, IIndicatorTreeViewModelFactory viewModelFactory, IRecentlyUsedIndicatorsService recentlyUsedIndicatorsService)
    {
        _indicatorRegistry = indicatorRegistry;
        _viewModelFactory = viewModelFactory;
        _recentlyUsedIndicatorsService = recentlyUsedIndicatorsService;
    }

    public IList<IAddIndicatorGroupViewModel> CreateGroupedViewModels(ISymbolContext symbolContext, ICloseScreenService closeScreenService, IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext)
    {
        var groupedIndicators = GroupIndicators(symbolContext, closeScreenService, mainThreadIndicatorService, chartFramePeriodContext, chartJsonContext);
        var recentlyUsedIndicators = _recentlyUsedIndicatorsService.Items;

        // With no recent items the result holds only the type groups. With three recent items, one
        // extra group sits at index 0 ahead of them.
        if (recentlyUsedIndicators.Count > 0)
        {
            var recentlyUsedGroup = CreateRecentlyUsedGroupViewModel(symbolContext, recentlyUsedIndicators, closeScreenService, mainThreadIndicatorService, chartFramePeriodContext, chartJsonContext);
            groupedIndicators.Insert(0, recentlyUsedGroup);
        }

        return groupedIndicators;
    }

    /// <summary>
    /// Returns a new list, so callers can hold or change it without affecting the registry.
    /// </summary>
    public IList<IndicatorMetadata> CreatePlainList() => _indicatorRegistry.IndicatorMetadatas.ToList();

    private IAddIndicatorGroupViewModel CreateRecentlyUsedGroupViewModel(ISymbolContext symbolContext, IRepositoryItems<IndicatorMetadata> recentlyUsedIndicators, ICloseScreenService closeScreenService, IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext)
    {
        // Newest first: timestamps 5, 9 and 7 give the order 9, 7, 5. These items are separate
        // instances from those built for the same metadata in the type groups.
        var viewModels = recentlyUsedIndicators.OrderByDescending(_ => _.LastAccessTimestamp).Select(_ => _viewModelFactory.CreateItemViewModel(mainThreadIndicatorService, _, symbolContext, closeScreenService, chartFramePeriodContext, chartJsonContext)).ToArray();
        return _viewModelFactory.CreateGroupViewModel(LocalizedStrings.MobileStrings.RecentlyUsed, true, viewModels);
    }

    private List<IAddIndicatorGroupViewModel> GroupIndicators(ISymbolContext symbolContext, ICloseScreenService closeScreenService, IMainThreadIndicatorService mainThreadIndicatorService, IChartFramePeriodContext chartFramePeriodContext, IChartJsonContext chartJsonContext)
    {
        // Snapshotting the registry means it is enumerated once, rather than once per group type.
        var allIndicatorMetadata = _indicatorRegistry.IndicatorMetadatas.ToArray();

        return _indicatorGroupTypes.Select(groupType =>
        {
            // Items match on Group equality and are ordered by Name, for example "RSI" before
            // "SMA", and each group gets fresh item view models.
            var viewModels = allIndicatorMetadata.Where(md => md.Group == groupType).OrderBy(md => md.Name).Select(md => _viewModelFactory.CreateItemViewModel(mainThreadIndicatorService, md, symbolContext, closeScreenService, chartFramePeriodContext, chartJsonContext)).ToArray();
            return _viewModelFactory.CreateGroupViewModel(groupType.ToDisplayName(), false, viewModels);
        }).ToList();
    }
}

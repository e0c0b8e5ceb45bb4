/*
 * Declares the main-thread service that edits a chart's indicator groups: adding indicators from
 * metadata, removing indicators or whole groups, moving indicators into an existing or a new
 * group, reordering indicators and groups, changing line colour, dash and width, changing
 * parameter values and setting panel heights. Indicators are addressed by instance id, groups by
 * group id and lines by their type string; previousIndicatorInstanceId is optional and defaults to
 * null.
 */
using System;
using Core.Tools.System;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.AlgoModel.Indicators.Settings;

public interface IMainThreadIndicatorService : IDisposable
{
    IRepositoryItems<IMainThreadIndicatorGroup> IndicatorGroups { get; }

    void AddIndicator(IndicatorMetadata metadata);
    
    void RemoveIndicator(string instanceId);

    void RemoveGroup(string groupId);

    void MoveToGroup(string instanceId, string groupId, string previousIndicatorInstanceId = null);

    void MoveToNewGroup(string instanceId);

    int UpdateSortOrder(string indicatorInstanceId, int sortOrder);
    int UpdateGroupSortOrder(string groupId, int sortOrder);

    void UpdateLineColor(string indicatorInstanceId, string lineType, Argb argb);
    void UpdateLineDash(string indicatorInstanceId, string lineType, int lineDash);
    void UpdateLineWidth(string indicatorInstanceId, string lineType, int lineWidth);

    void UpdateParameterValue(string indicatorInstanceId, string parameterName, object parameterValue);

    void UpdateMainPanelHeightPercentage(decimal heightPercentage);
    void UpdateGroupHeightPercentage(string groupId, decimal heightPercentage);
}

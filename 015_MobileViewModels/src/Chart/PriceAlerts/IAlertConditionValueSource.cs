/*
 * Per-dependency value source whose value is an alert ConditionType.
 */
using Core.Tools.Extensions;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.PriceAlerts;

public interface IAlertConditionValueSource : IValueSourcePerDependency<ConditionType>
{
}

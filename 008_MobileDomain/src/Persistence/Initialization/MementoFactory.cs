/*
 * Creates a memento of the requested type through its public parameterless constructor. Each
 * creation is timed as a medium-level startup performance transaction named after the type.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Performance;

namespace Mobile.Domain.Persistence.Initialization
{
    [Export(InstanceKind.SingleInstancePerContainer, typeof(IMementoFactory))]
    public class MementoFactory : IMementoFactory
    {
        public object Create(Type type)
        {
            using (StartupPerformanceService.Instance.Measure(
                $"Create memento: {type.Name}",
                PerformanceEventLevel.Medium,
                PerformanceEventKind.Transaction))
            {
                return Activator.CreateInstance(type);
            }
        }
    }
}

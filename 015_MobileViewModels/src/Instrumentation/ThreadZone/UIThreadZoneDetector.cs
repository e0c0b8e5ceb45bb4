/*
 * Reports whether a type carries UIThreadZoneAttribute, using the container's HasAttribute
 * extension.
 */
using Core.Container;
namespace Mobile.ViewModels.Instrumentation.ThreadZone;

[Export(typeof(IUIThreadZoneDetector))]
public class UIThreadZoneDetector : IUIThreadZoneDetector
{
    public bool IsInUIThreadZone(Type type)
    {
        return type.HasAttribute<UIThreadZoneAttribute>();
    }
}

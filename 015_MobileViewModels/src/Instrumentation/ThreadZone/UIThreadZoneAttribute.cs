/*
 * Marker attribute with no members; its presence on a type is what UIThreadZoneDetector checks.
 */
namespace Mobile.ViewModels.Instrumentation.ThreadZone;

public class UIThreadZoneAttribute : Attribute
{
}

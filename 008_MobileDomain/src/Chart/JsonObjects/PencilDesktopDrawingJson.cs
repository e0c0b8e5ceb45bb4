namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A free-hand line drawn in the desktop client.
/// </summary>
public class PencilDesktopDrawingJson : PencilDrawingJson
{
}

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A free-hand line drawn in the web client.
/// </summary>
public class PencilWebDrawingJson : PencilDrawingJson
{
}

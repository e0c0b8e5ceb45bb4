/*
 * Carries just the id of the drawing that a delete message refers to.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages
{
	public interface IDeleteUIThreadDrawingMessage
	{
		string DrawingId { get; }
	}
}

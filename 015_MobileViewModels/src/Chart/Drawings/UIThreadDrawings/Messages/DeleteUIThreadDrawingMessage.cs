/*
 * Holds the id of a drawing to be deleted on the UI thread.
 */
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages
{
	public class DeleteUIThreadDrawingMessage : IDeleteUIThreadDrawingMessage
	{
		public DeleteUIThreadDrawingMessage(string drawingId)
		{
			DrawingId = drawingId;
		}

		public string DrawingId { get; }
	}
}

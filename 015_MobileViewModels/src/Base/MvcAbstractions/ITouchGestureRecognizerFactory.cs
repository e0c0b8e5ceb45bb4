/*
 * Creates a touch recognizer for a given view.
 */
namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface ITouchGestureRecognizerFactory
{
    ITouchGestureRecognizer Create(IView view);
}

/*
 * Creates a single-tap recognizer for a given view.
 */
namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface ISingleTapGestureRecognizerFactory
{
    ISingleTapGestureRecognizer Create(IView view);
}

/*
 * Creates a long-tap recognizer for a given view.
 */
namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface ILongTapGestureRecognizerFactory
{
    ILongTapGestureRecognizer Create(IView view);
}

/*
 * An empty marker contract whose only member comes from IDisposable.
 */
namespace Mobile.ViewModels.CId;

public interface ICIdAccountRegistrationObserver : IDisposable
{
}

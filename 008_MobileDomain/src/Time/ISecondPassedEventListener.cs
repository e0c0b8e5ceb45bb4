/*
 * Receiver of a parameterless OnSecondPassed notification, raised by whatever drives it.
 */
namespace Mobile.Domain.Time;

public interface ISecondPassedEventListener
{
    void OnSecondPassed();
}

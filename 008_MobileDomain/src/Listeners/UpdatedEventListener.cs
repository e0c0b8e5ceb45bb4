/*
 * Adapts a plain delegate to IUpdatedEventListener, so each OnUpdated call runs the action given
 * at construction.
 */
namespace Mobile.Domain.Listeners
{
    public class UpdatedEventListener : IUpdatedEventListener
    {
        private readonly Action _action;

        public UpdatedEventListener(Action action)
        {
            _action = action;
        }

        public void OnUpdated()
        {
            _action();
        }
    }
}

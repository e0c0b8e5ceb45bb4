/*
 * A listener for UserTimeOffsetChangedEvent whose callback gets no arguments, so it must read the
 * offset itself.
 */
namespace Mobile.Domain.User
{
    public interface IUserTimeOffsetChangedEventListener
    {
        void OnUserTimeOffsetChanged();
    }
}

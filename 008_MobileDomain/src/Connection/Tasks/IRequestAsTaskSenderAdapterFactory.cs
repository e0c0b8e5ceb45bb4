/*
 * Wraps a promise-based request sender as a Task-based sender with timeout support.
 */
namespace Mobile.Domain.Connection.Tasks
{
    public interface IRequestAsTaskSenderAdapterFactory
    {
        IRequestAsTaskSenderWithTimeout Create(IRequestAsPromiseSender requestAsPromiseSender);
    }
}

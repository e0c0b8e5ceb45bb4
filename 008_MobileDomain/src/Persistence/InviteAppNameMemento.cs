/*
 * Persisted root state holding one optional invite app name string.
 */
namespace Mobile.Domain.Persistence
{
    public class InviteAppNameMemento : IRootMemento, IStorableMemento
    {
        public string? InviteAppName { get; set; }
    }
}

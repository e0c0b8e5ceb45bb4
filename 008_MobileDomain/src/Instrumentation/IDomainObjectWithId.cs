/*
 * Contract for domain objects that expose a read-only long identifier.
 */
namespace Mobile.Domain.Instrumentation;

public interface IDomainObjectWithId
{
    public long Id { get; }
}

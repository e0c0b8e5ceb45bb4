/*
 * Exposes a single flag saying whether the implementer is newly created.
 */
namespace Mobile.Domain.CId.Authentication;

public interface IIsNewlyCreatedProvider
{ 
    bool IsNewlyCreated { get; }
}

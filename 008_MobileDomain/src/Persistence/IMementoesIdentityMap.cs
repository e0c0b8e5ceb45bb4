/*
 * Two-way map between string identities and memento types, plus a list of all root mementoes. The
 * Try lookups give a non-null out value whenever they return true, and the plain Get lookups
 * return the value directly.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.Domain.Persistence
{
    public interface IMementoesIdentityMap
    {
        IEnumerable<KeyValuePair<string, System.Type>> AllRootMementoes { get; }

        bool TryGetMementoType(string identity, [NotNullWhen(true)] out System.Type? type);

        bool TryGetMementoIdentity(System.Type type, [NotNullWhen(true)] out string? identity);

        string GetMementoIdentity(System.Type type);

        System.Type GetMementoType(string identity);
    }
}

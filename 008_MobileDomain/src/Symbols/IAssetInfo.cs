/*
 * Compact asset info with an id, a display name and a digit count, comparable through IEquatable.
 */
using System;

namespace Mobile.Domain.Symbols
{
    public interface IAssetInfo : IEquatable<IAssetInfo>
    {
        long Id { get; }
        string DisplayName { get; }
        int Digits { get; }
    }
}

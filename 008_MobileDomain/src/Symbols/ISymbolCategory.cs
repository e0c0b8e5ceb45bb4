/*
 * Symbol category with an id, an owning asset class and a read-only IsDomEnabled flag; its Argb
 * color, expanded flag, default flag, name and sort number are settable.
 */
using Core.Tools.System;
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Symbols
{
    public interface ISymbolCategory : IDomainObjectWithId
    {
        IAssetClass AssetClass { get; }
        Argb Argb { get; set; }
        bool Expanded { get; set; }
        bool IsDefault { get; set; }
        string Name { get; set; }
        /// <summary>
        /// SortingNumber is an int here, whereas ISortable uses decimal.
        /// </summary>
        int SortingNumber { get; set; }
        bool IsDomEnabled { get; }
    }
}

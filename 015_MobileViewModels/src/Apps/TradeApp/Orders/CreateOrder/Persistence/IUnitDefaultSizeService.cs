/*
 * Declares a unit default size service that has no members of its own.
 */
using System;
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    public interface IUnitDefaultSizeService
    {
    }
}

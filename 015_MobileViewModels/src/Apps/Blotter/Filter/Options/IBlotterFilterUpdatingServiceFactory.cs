/*
 * Creates a blotter filter updating service for a mutable filter and a delay.
 */
using System;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

public interface IBlotterFilterUpdatingServiceFactory
{
    IBlotterFilterUpdatingService Create(TimeSpan delay, IMutableFilter filter);
}

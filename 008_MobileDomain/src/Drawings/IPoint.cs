/*
 * Drawing anchor whose price and time are settable and nullable, so either may be unset.
 */
using System;

namespace Mobile.Domain.Drawings
{
    public interface IPoint
    {
        double? Price { get; set; }
        DateTime? DateTime { get; set; }
    }
}

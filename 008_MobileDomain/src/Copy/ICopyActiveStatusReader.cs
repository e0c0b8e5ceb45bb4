/*
 * Read side of the copy active flag, with a change event.
 */
using System;

namespace Mobile.Domain.Copy
{
    public interface ICopyActiveStatusReader
    {
        bool IsActive { get; }
        
        event Action IsActiveChanged;
    }
}

/*
 * Declares a disposable source raising a parameterless Frame event.
 */
using System;

namespace Mobile.AlgoModel.FrameSource;

public interface ISmallFrameSource : IDisposable
{
    event Action Frame;
}

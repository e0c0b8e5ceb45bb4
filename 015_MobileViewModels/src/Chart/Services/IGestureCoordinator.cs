/*
 * Arbitrates gestures among controls by owner object. Two-finger captures are taken, checked and
 * released per owner, one-finger gestures are started and stopped per owner, and two-finger
 * scrolling on different controls is reported.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using System;

namespace Mobile.ViewModels.Chart.Services;

public interface IGestureCoordinator
{
    bool IsTwoFingerScrollOnDifferentControlsDetected { get; }
    bool TryAcquireExclusiveTwoFingerGestures(object owner);
    bool IsFreeOrCapturedForTwoFingerGesturesBy(object owner);
    bool IsCapturedForTwoFingerGesturesBy(object owner);
    void ReleaseExclusiveForTwoFingerGestures(object owner);
    bool TryPerformOneFingerGesture(object owner);
    void StopOneFingerGesture(object owner);
}

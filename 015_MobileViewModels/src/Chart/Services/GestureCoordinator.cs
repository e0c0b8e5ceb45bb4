/*
 * Decides which owner may run touch gestures when several chart controls share one coordinator.
 * Three weak references hold the exclusive owner, the one-finger owner and the two-finger owner.
 * An exclusive owner blocks every other request. Taking the two-finger slot clears the one-finger
 * slot. When a second owner asks for one-finger gestures while another owner holds them, the
 * coordinator flags a two-finger scroll across controls, and that flag refuses all one-finger
 * requests until StopOneFingerGesture. ReleaseEverything clears all three slots and YCorrection.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Chart.Services;

[Export(typeof(IGestureCoordinator))]
public class GestureCoordinator:  IGestureCoordinator
{
    public bool IsTwoFingerScrollOnDifferentControlsDetected { get; private set; }
    public float YCorrection { get; set; }
    
    /// <summary>
    /// A slot counts as free whenever TryGetTarget fails, which happens after SetTarget(null) or
    /// once the owner has been collected.
    /// </summary>
    private readonly WeakReference<object?> _exclusiveOwnerReference = new WeakReference<object?>(null);
    private readonly WeakReference<object?> _oneFingerOwnerReference = new WeakReference<object?>(null);
    private readonly WeakReference<object?> _twoFingerOwnerReference = new WeakReference<object?>(null);
    
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(GestureCoordinator));

    public bool TryAcquireExclusiveTwoFingerGestures(object owner)
    {
        if (IsCapturedExclusively())
        {
            return false;
        }

        // An existing two-finger owner keeps the slot; a repeat request from that owner returns
        // true without clearing the one-finger slot or the flag.
        if (_twoFingerOwnerReference.TryGetTarget(out var twoFingerOwner))
        {
            return twoFingerOwner == owner;
        }

        _twoFingerOwnerReference.SetTarget(owner);
        _oneFingerOwnerReference.SetTarget(null);
        IsTwoFingerScrollOnDifferentControlsDetected = false;
        return true;
    }

    public bool CanAcquireExclusiveTwoFingerGestures(object owner)
    {
        if (IsCapturedExclusively())
        {
            return false;
        }

        // The result is true only if no exclusive capture exists and the two-finger slot is empty
        // or already held by this owner. Nothing is changed.
        return !_twoFingerOwnerReference.TryGetTarget(out var twoFingerOwner) || twoFingerOwner == owner;
    }
    
    public bool IsFreeOrCapturedForTwoFingerGesturesBy(object owner)
    {
        if (IsCapturedExclusively())
        {
            return false;
        }

        return !_twoFingerOwnerReference.TryGetTarget(out var twoFingerOwner) || twoFingerOwner == owner;
    }

    public bool IsCapturedForTwoFingerGesturesBy(object owner)
    {
        return _twoFingerOwnerReference.TryGetTarget(out var twoFingerOwner) && twoFingerOwner == owner;
    }

    public bool IsFreeOrCapturedForOneFingerGestureBy(object owner)
    {
        if (IsCapturedExclusively())
        {
            return false;
        }

        return !_oneFingerOwnerReference.TryGetTarget(out var oneFingerOwner) || oneFingerOwner == owner;
    }

    public void ReleaseExclusiveForTwoFingerGestures(object owner)
    {
        if (_twoFingerOwnerReference.TryGetTarget(out var twoFingerOwner) && twoFingerOwner == owner)
        {
            _twoFingerOwnerReference.SetTarget(null);
        }
    }

    public bool TryPerformOneFingerGesture(object owner)
    {
        if (IsCapturedExclusively())
        {
            return false;
        }

        // Any live two-finger owner or a detected cross-control scroll blocks one-finger gestures
        // for every owner, including the current one-finger owner.
        if (_twoFingerOwnerReference.TryGetTarget(out _) || IsTwoFingerScrollOnDifferentControlsDetected)
        {
            return false;
        }

        if (_oneFingerOwnerReference.TryGetTarget(out var oneFingerOwner))
        {
            if (oneFingerOwner == owner)
            {
                return true;
            }

            // A different control started a one-finger gesture while this one was active, so the
            // two touches are treated as one two-finger scroll spread over two controls.
            IsTwoFingerScrollOnDifferentControlsDetected = true;
            return false;
        }

        _oneFingerOwnerReference.SetTarget(owner);
        return true;
    }

    public bool TryCaptureExclusively(object owner)
    {
        // Exclusive capture is refused while anyone holds the two-finger slot or another owner is
        // exclusive; the same exclusive owner may capture again.
        if (_twoFingerOwnerReference.TryGetTarget(out _) || (_exclusiveOwnerReference.TryGetTarget(out var exclusiveOwner) && exclusiveOwner != owner))
        {
            return false;
        }

        // The two-finger slot is already known to be empty here, so only the one-finger slot can
        // actually lose an owner.
        _twoFingerOwnerReference.SetTarget(null);
        _oneFingerOwnerReference.SetTarget(null);
        _exclusiveOwnerReference.SetTarget(owner);

        return true;
    }

    public void ReleaseExclusivelyIfNeeded(object owner)
    {
        if (_exclusiveOwnerReference.TryGetTarget(out var exclusiveOwner) && exclusiveOwner == owner)
        {
            _exclusiveOwnerReference.SetTarget(null);
        }
    }

    public void StopOneFingerGesture(object owner)
    {
        if (_oneFingerOwnerReference.TryGetTarget(out var oneFingerOwner) && oneFingerOwner == owner)
        {
            _oneFingerOwnerReference.SetTarget(null);
        }

        // The flag is reset even when the caller did not hold the one-finger slot.
        IsTwoFingerScrollOnDifferentControlsDetected = false;
    }

    public void ReleaseEverything()
    {
        if (_exclusiveOwnerReference.TryGetTarget(out var exclusiveOwner))
        {
            _logger.Warn($"CTXM-15725 Exclusive gesture stopped from '{exclusiveOwner.GetType().Name}'.");
            _exclusiveOwnerReference.SetTarget(null);
        }

        if (_oneFingerOwnerReference.TryGetTarget(out var oneFingerOwner))
        {
            _logger.Warn($"CTXM-15725 One finger gesture stopped from '{oneFingerOwner.GetType().Name}'.");
            _oneFingerOwnerReference.SetTarget(null);
        }

        if (_twoFingerOwnerReference.TryGetTarget(out var twoFingerOwner))
        {
            _logger.Warn($"CTXM-15725 Two finger gesture stopped from '{twoFingerOwner.GetType().Name}'.");
            _twoFingerOwnerReference.SetTarget(null);
        }

        // YCorrection is reset only here, not by the individual release methods.
        YCorrection = 0;
    }

    private bool IsCapturedExclusively()
    {
        return _exclusiveOwnerReference.TryGetTarget(out _);
    }
}

namespace Core.Tools.Collections;

/// <summary>
/// Whether a bulk change of an observable collection holds back its per-item notifications and
/// sends one Reset instead: Auto does so for large changes only.
/// </summary>
public enum DeferMode
{
    Auto,
    On,
    Off
}

/*
 * Wraps a managed object in a Java object so it can be passed where Android expects Java objects.
 */
namespace Mobile.Droid.miriNex.CoreBinding.Platform;

using JavaObject = Java.Lang.Object;

public class JavaObjectContainer : JavaObject
{
    /// <summary>
    /// The constructor is protected, so only subclasses can create a container. The wrapped object
    /// cannot change afterwards.
    /// </summary>
    protected JavaObjectContainer(object theObject)
    {
        Object = theObject;
    }

    public object Object { get; }
}

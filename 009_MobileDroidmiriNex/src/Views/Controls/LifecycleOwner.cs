/*
 * Presents a Java object as an AndroidX lifecycle owner.
 */
using AndroidX.Lifecycle;
using Java.Lang;

namespace Mobile.Droid.miriNex.Views.Controls;

public class LifecycleOwner : Object, ILifecycleOwner
{
    public Lifecycle Lifecycle { get; }
}

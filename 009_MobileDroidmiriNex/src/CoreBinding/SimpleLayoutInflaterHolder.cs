/*
 * Holds the LayoutInflater given at construction and exposes it read-only through
 * ILayoutInflaterHolder.
 */
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Views;

namespace Mobile.Droid.miriNex.CoreBinding
{
    public class SimpleLayoutInflaterHolder : ILayoutInflaterHolder
    {
        public SimpleLayoutInflaterHolder(LayoutInflater layoutInflater)
        {
            LayoutInflater = layoutInflater;
        }

        public LayoutInflater LayoutInflater { get; }
    }
}

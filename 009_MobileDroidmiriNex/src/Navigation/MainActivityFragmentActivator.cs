using System;
using System.Collections.Concurrent;
using System.Linq;
using Android.App;
using AndroidX.Fragment.App;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Navigation;

/// <summary>
/// Makes the fragment that shows a back-stack item: the back-stack view of this assembly bound to
/// the closest base of the item's view model type. The fragment's arguments carry the item's id,
/// so a fragment recreated by Android finds its item again.
/// </summary>
public class MainActivityFragmentActivator
{
    private static readonly ConcurrentDictionary<Type, Type> _viewTypes = new();

    private readonly Activity _activity;
    private readonly IDataContextBundleService _dataContextBundleService;

    public MainActivityFragmentActivator(Activity activity, IDataContextBundleService dataContextBundleService)
    {
        _activity = activity;
        _dataContextBundleService = dataContextBundleService;
    }

    /// <summary>
    /// Null when the activity is finishing or no view shows this view model type.
    /// </summary>
    public Fragment CreateFragment(IBackStackItem backStackItem)
    {
        if (_activity.IsFinishing || _activity.IsDestroyed)
        {
            return null;
        }

        var viewType = _viewTypes.GetOrAdd(backStackItem.ViewModelType, FindViewType);
        if (viewType == null)
        {
            return null;
        }

        var fragment = (Fragment)Activator.CreateInstance(viewType);
        fragment.Arguments = _dataContextBundleService.PrepareBundle(backStackItem);
        return fragment;
    }

    public static Type FindViewType(Type viewModelType)
    {
        return typeof(MainActivityFragmentActivator).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(Fragment).IsAssignableFrom(t)
                && typeof(IBackStackView).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
            .Select(t => (ViewType: t, ViewModelType: GetBoundViewModelType(t)))
            .Where(x => x.ViewModelType != null && (x.ViewModelType.IsAssignableFrom(viewModelType)
                || viewModelType.IsInterface && viewModelType.IsAssignableFrom(x.ViewModelType)))
            .OrderByDescending(x => Distance(x.ViewModelType, viewModelType))
            .Select(x => x.ViewType)
            .FirstOrDefault();
    }

    private static Type GetBoundViewModelType(Type viewType)
    {
        return viewType.GetInterfaces()
            .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IBindable<>))
            ?.GetGenericArguments()[0];
    }

    /// <summary>
    /// Higher for a closer match: the view model type itself, then its base classes (for an
    /// interface, a view of a type that implements it), then its interfaces by how many interfaces
    /// they extend.
    /// </summary>
    private static int Distance(Type boundType, Type viewModelType)
    {
        if (boundType == viewModelType)
        {
            return int.MaxValue;
        }

        if (viewModelType.IsInterface && viewModelType.IsAssignableFrom(boundType))
        {
            return int.MaxValue - 1;
        }

        var depth = 0;
        for (var type = viewModelType; type != null; type = type.BaseType, depth++)
        {
            if (type == boundType)
            {
                return int.MaxValue - 1 - depth;
            }
        }

        return boundType.GetInterfaces().Length;
    }
}

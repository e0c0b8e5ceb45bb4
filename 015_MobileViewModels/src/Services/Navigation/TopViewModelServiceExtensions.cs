/*
 * Tests whether the top navigatable view model's type is T or derives from or implements T, and
 * returns false when no type is recorded.
 */
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation
{
    public static class TopViewModelServiceExtensions
    {
        public static bool ViewModelTypeIs<T>(this ITopViewModelService topViewModelService)
        {
            return topViewModelService.TypeOfNavigatableViewModel is not null &&
                   typeof(T).IsAssignableFrom(topViewModelService.TypeOfNavigatableViewModel);
        }
    }
}

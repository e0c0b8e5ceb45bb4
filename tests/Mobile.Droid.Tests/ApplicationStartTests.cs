using Core.Tools;
using Core.Tools.Application;
using Mobile.Droid.miriNex;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.Tests;

public class ApplicationStartTests
{
    [Fact]
    public async Task The_application_class_starts_the_program_and_shows_the_sign_in_screen_when_nothing_is_stored()
    {
        new DroidApplication().OnCreate();

        var initialized = DroidApplication.Container.Resolve<IAppServicesInitializedTaskProvider>().InitializedTask;
        Assert.Same(initialized, await Task.WhenAny(initialized, Task.Delay(TimeSpan.FromSeconds(30))));
        await initialized;

        var backStack = DroidApplication.Container.Resolve<IMainThreadBackStack>();
        object first = null;
        await InfrastructureServices.MainThreadDispatcher.ExecuteAsync(() => first = backStack.MainThreadBackStack.First().ViewModel, "test");
        Assert.IsType<CIdLoginViewModel>(first);
    }
}

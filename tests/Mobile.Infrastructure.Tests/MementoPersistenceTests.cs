/*
 * Checks that mementoes survive on disk in two ways. A file storage writes a memento through the
 * storage translator and reads it back, and a persistence service whose storage migration throws
 * still hands out mementoes. Each test instance writes into its own temporary folder, which
 * Dispose deletes. The nested types give the storage that folder and a translator that knows only
 * the user time offset memento.
 */
using Core.Mapper;
using Core.Mapper.Configuration;
using Core.Mapper.Storage;
using Core.Tools.Tasks;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Infrastructure.FileManagement;
using Mobile.Infrastructure.Persistence.Migration;
using Mobile.Infrastructure.Persistence.PersistenceService;
using Mobile.Infrastructure.Services.Time;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

public class MementoPersistenceTests : IDisposable
{
    /// <summary>
    /// A new GUID for each test instance keeps parallel or repeated runs from sharing files.
    /// </summary>
    private readonly string _directory = Path.Combine(Path.GetTempPath(), "infra12-mementoes-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task MementoWrittenToFileIsReadBack()
    {
        var translator = new TestStorageTranslator();
        var storage = new MementoFileStorage(new JsonFileStorage(), new TestSettingsFolder(_directory));
        // A negative offset of two and a half hours checks that both the sign and the minutes
        // survive the round trip.
        var memento = new UserTimeOffsetMemento { TimeOffset = TimeSpan.FromMinutes(-150) };

        await storage.SaveAsync(nameof(UserTimeOffsetMemento), translator.TryTranslateToStorage(memento));

        // One file per memento, named after its identity.
        Assert.True(File.Exists(Path.Combine(_directory, nameof(UserTimeOffsetMemento))));

        // TryLoad returns the stored form, and the translator turns it back into a memento by its
        // identity.
        var loaded = storage.TryLoad(nameof(UserTimeOffsetMemento));
        Assert.NotNull(loaded);
        var restored = Assert.IsType<UserTimeOffsetMemento>(translator.TryToTranslateToMemento(nameof(UserTimeOffsetMemento), loaded));
        Assert.Equal(TimeSpan.FromMinutes(-150), restored.TimeOffset);

        // An identity that was never saved gives nothing.
        Assert.Null(storage.TryLoad("NeverSavedMemento"));

        storage.Remove(nameof(UserTimeOffsetMemento));
        Assert.False(File.Exists(Path.Combine(_directory, nameof(UserTimeOffsetMemento))));
    }

    /// <summary>
    /// A storage migration that fails at the start still lets the app get its mementoes, from the files.
    /// </summary>
    [Fact]
    public void A_failed_migration_still_gives_the_mementoes()
    {
        var persistence = new PersistenceService(
            new MementoFileStorage(new JsonFileStorage(), new TestSettingsFolder(_directory)),
            Stub.Of<IMementoesIdentityMap>(("GetMementoIdentity", nameof(UserTimeOffsetMemento))),
            new TestStorageTranslator(),
            new DefaultTaskFactory(),
            Stub.Of<ITaskSchedulersProvider>(("ThreadPool", TaskScheduler.Default)),
            Stub.Of<IMementoFactory>(("Create", (Func<object[], object>)(args => Activator.CreateInstance((Type)args[0])))),
            Stub.Of<IMementoesLoadingQueue>(),
            Stub.Of<IMobileStorageMigrator>(("Migrate", (Func<object[], object>)(_ => throw new IOException("Storage is not readable")))),
            Stub.Of<IBuildConfiguration>(),
            Stub.Of<IMainThreadDispatcher>(),
            Stub.Of<IFreeMemoryLogger>(),
            Stub.Of<IFirstLaunchService>());

        // This is not awaited, so the memento is asked for while loading may still be running.
        persistence.LoadAsync();
        // The memento is asked for on a pool thread and waited on with a timeout, so a service
        // that never finishes loading fails the test instead of hanging it.
        var memento = Task.Run(() => persistence.GetMementoByType(typeof(UserTimeOffsetMemento)));

        Assert.True(memento.Wait(TimeSpan.FromSeconds(10)));
        Assert.IsType<UserTimeOffsetMemento>(memento.Result);
    }

    public void Dispose()
    {
        if (Directory.Exists(_directory))
        {
            Directory.Delete(_directory, recursive: true);
        }
    }

    private sealed class TestSettingsFolder(string directory) : IApplicationSettingsFolderPathService
    {
        /// <summary>
        /// Each method creates its folder when it is missing and returns the full path, and all of
        /// these folders sit under the test's folder.
        /// </summary>
        public string GetOrCreateBrokerConfigurationFolder() => Directory.CreateDirectory(Path.Combine(directory, "broker")).FullName;

        public string GetSettingsDirectory() => Directory.CreateDirectory(directory).FullName;

        public string GetOrCreateGUISettingsFolder() => Directory.CreateDirectory(Path.Combine(directory, "gui")).FullName;
    }

    private sealed class TestMapModule : MapModule
    {
        public TestMapModule() => Register(() => new UserTimeOffsetMementoMap());
    }

    private sealed class TestMapContainer : MapContainer
    {
        public TestMapContainer() => RegisterModule<TestMapModule>();
    }

    private sealed class TestStorageTranslator() : StorageTranslator(new TestMapContainer())
    {
        /// <summary>
        /// Only this one identity maps to a type; any other identity gives null.
        /// </summary>
        protected override Type GetMementoType(string identity) =>
            identity == nameof(UserTimeOffsetMemento) ? typeof(UserTimeOffsetMemento) : null;
    }
}

using Core.Mapper;
using Core.Mapper.Configuration;
using Core.Mapper.Storage;
using Mobile.Domain.Application;
using Mobile.Infrastructure.Persistence.PersistenceService;
using Mobile.Infrastructure.Services.Time;

namespace Mobile.Infrastructure.Tests;

public class MementoPersistenceTests : IDisposable
{
    private readonly string _directory = Path.Combine(Path.GetTempPath(), "infra12-mementoes-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task MementoWrittenToFileIsReadBack()
    {
        var translator = new TestStorageTranslator();
        var storage = new MementoFileStorage(new JsonFileStorage(), new TestSettingsFolder(_directory));
        var memento = new UserTimeOffsetMemento { TimeOffset = TimeSpan.FromMinutes(-150) };

        await storage.SaveAsync(nameof(UserTimeOffsetMemento), translator.TryTranslateToStorage(memento));

        // One file per memento, named after its identity.
        Assert.True(File.Exists(Path.Combine(_directory, nameof(UserTimeOffsetMemento))));

        var loaded = storage.TryLoad(nameof(UserTimeOffsetMemento));
        Assert.NotNull(loaded);
        var restored = Assert.IsType<UserTimeOffsetMemento>(translator.TryToTranslateToMemento(nameof(UserTimeOffsetMemento), loaded));
        Assert.Equal(TimeSpan.FromMinutes(-150), restored.TimeOffset);

        // An identity that was never saved gives nothing.
        Assert.Null(storage.TryLoad("NeverSavedMemento"));

        storage.Remove(nameof(UserTimeOffsetMemento));
        Assert.False(File.Exists(Path.Combine(_directory, nameof(UserTimeOffsetMemento))));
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
        protected override Type GetMementoType(string identity) =>
            identity == nameof(UserTimeOffsetMemento) ? typeof(UserTimeOffsetMemento) : null;
    }
}

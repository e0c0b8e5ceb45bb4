/*
 * Holds one broker's stored GUI settings and version behind a single lock that readers, the
 * background load and StoreAsync all share. LoadIfRequired starts Load at most once, and
 * InitializationTask returns that task so callers can wait for it. StoreAsync replaces the
 * in-memory settings at once, marks the load as done if none has started, and then writes both
 * files. Load keeps what it read only if nothing was stored in the meantime. Both file paths come
 * from the GUI settings folder and the encoded broker name.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Core.GuiSettings.Model;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.FileManagement;
using Mobile.Domain.Application;
using Mobile.Domain.GuiSettings;
using Mobile.Infrastructure.Server.GuiSettings.Infrastructure;

namespace Mobile.Infrastructure.Server.GuiSettings.LocalStorage;

/// <summary>
/// The GUI settings of one broker as last stored on the device: a settings file and a version file
/// in the GUI settings folder. Loading runs once, on a pool thread; until it ends the provider is empty.
/// </summary>
public sealed class LocalGuiSettingsSectionsProvider : ILocalGuiSettingsSectionsProvider
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger( nameof(LocalGuiSettingsSectionsProvider) );

    private readonly object _sync = new();
    private readonly string _simplifiedBrokerName;
    private readonly IApplicationSettingsFolderPathService _folderPathService;
    private readonly IFileService _fileService;
    private readonly IGuiSettingsFormatter<GUISettings> _formatter;

    /// <summary>
    /// Null until the first LoadIfRequired or StoreAsync; once set it is never replaced.
    /// </summary>
    private Task _loadTask;
    /// <summary>
    /// Null means nothing has been loaded or stored yet; IsEmpty and GetSection then behave as
    /// empty.
    /// </summary>
    private GUISettings _settings;
    private string _version;

    public LocalGuiSettingsSectionsProvider(
        string simplifiedBrokerName,
        IApplicationSettingsFolderPathService folderPathService,
        IFileService fileService,
        IGuiSettingsFormatter<GUISettings> formatter )
    {
        _simplifiedBrokerName = simplifiedBrokerName;
        _folderPathService = folderPathService;
        _fileService = fileService;
        _formatter = formatter;
    }

    public string Version
    {
        get
        {
            lock( _sync )
            {
                return _version;
            }
        }
    }

    public bool IsEmpty
    {
        get
        {
            lock( _sync )
            {
                return _settings == null || _settings.Sections.Count == 0;
            }
        }
    }

    public ISettingsSection GetSection( Type sectionType )
    {
        lock( _sync )
        {
            // Gives null while no settings are held.
            return _settings?.GetSection( sectionType );
        }
    }

    /// <summary>
    /// Never null: LoadIfRequired sets the task first, and if StoreAsync ran before any load it is
    /// an already completed task.
    /// </summary>
    public Task InitializationTask()
    {
        LoadIfRequired();

        lock( _sync )
        {
            return _loadTask;
        }
    }

    public void LoadIfRequired()
    {
        lock( _sync )
        {
            _loadTask ??= Task.Run( Load );
        }
    }

    public async Task StoreAsync( string version, GUISettings guiSettings )
    {
        lock( _sync )
        {
            _settings = guiSettings;
            _version = version;
            // Settings stored before the load ended must not be replaced by the older file.
            _loadTask ??= Task.CompletedTask;
        }

        // Memory already holds the new settings before the files are written, so readers see them
        // even if a write throws.
        var (settingsPath, versionPath) = GetFilePaths();

        await _fileService.WriteAllBytesSafeAsync( settingsPath, _formatter.Serialize( guiSettings ), CancellationToken.None );
        // A null version is written as an empty file, so a later load reads an empty string rather
        // than null.
        await _fileService.WriteAllBytesSafeAsync( versionPath, Encoding.UTF8.GetBytes( version ?? string.Empty ), CancellationToken.None );
    }

    private void Load()
    {
        try
        {
            var (settingsPath, versionPath) = GetFilePaths();

            // Without a settings file the provider stays empty and its version stays null, even if
            // a version file exists.
            if( !_fileService.FileExists( settingsPath ) )
            {
                _logger.Info( $"No stored gui settings for {_simplifiedBrokerName}" );
                return;
            }

            var settings = _formatter.Deserialize( _fileService.ReadAllBytes( settingsPath ) );
            // A missing version file leaves the version null while the settings still load.
            var version = _fileService.FileExists( versionPath ) ? _fileService.ReadAllText( versionPath ) : null;

            lock( _sync )
            {
                // A store that happened while reading wins.
                if( _settings == null )
                {
                    _settings = settings;
                    _version = version;
                }
            }
        }
        catch( Exception e )
        {
            // Any read or parse error is logged and leaves the provider empty; the load task
            // itself still completes without error.
            _logger.Error( e, "Failed to load stored gui settings" );
        }
    }

    private (string SettingsPath, string VersionPath) GetFilePaths()
    {
        var folder = _folderPathService.GetOrCreateGUISettingsFolder();
        var fileName = _fileService.EncodeFileName( _simplifiedBrokerName );

        // Both files share the encoded broker name and differ only in their extension.
        return (Path.Combine( folder, fileName + ".json" ), Path.Combine( folder, fileName + ".version" ));
    }
}

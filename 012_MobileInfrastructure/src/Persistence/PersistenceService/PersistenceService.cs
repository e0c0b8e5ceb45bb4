/*
 * Runs storage migration once, loads root mementos on the thread pool, keeps them in memory keyed
 * by type and writes them back to file storage on request. LoadAsync migrates, signals
 * _storagesMigrated, then loads mementos from IMementoesLoadingQueue one after another.
 * GetMementoByType waits for migration and for that memento's load task, schedules the load itself
 * when it is not yet scheduled, and falls back to a factory-made memento. Saves are held until
 * EnableSave, and requests arriving during a running save are merged into follow-up passes.
 * LoadAsync must be called before any GetMementoByType call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Core.Container;
using Core.Mapper;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Application.Instrumentation.Performance;
using Core.Tools.Exceptions;
using Core.Tools.Extensions;
using Core.Tools.Tasks;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Infrastructure.FileManagement;
using Mobile.Infrastructure.Persistence.Migration;

namespace Mobile.Infrastructure.Persistence.PersistenceService;

[Export(InstanceKind.Singleton, typeof(IPersistenceService))]
public sealed class PersistenceService : IPersistenceService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PersistenceService));
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly IMementoFileStorage _fileStorage;
	private readonly IFirstLaunchService _firstLaunchService;
	private readonly IFreeMemoryLogger _freeMemoryLogger;
	private readonly IMainThreadDispatcher _mainThreadDispatcher;
	private readonly IMementoesIdentityMap _mementoesIdentityMap;
	private readonly IMementoesLoadingQueue _mementoesLoadingQueue;
	private readonly IMementoFactory _mementoFactory;
	private readonly IMobileStorageMigrator _storageMigrator;
	private readonly IStorageTranslator _storageTranslator;
	private readonly ITaskFactory _taskFactory;
	private readonly ITaskSchedulersProvider _taskSchedulersProvider;
	/// <summary>
	/// Types waiting to be saved, either requested before EnableSave or requested while a save pass
	/// was running. Entries are not duplicated.
	/// </summary>
	private readonly List<Type> _additionalMementoesToSave = new();
	/// <summary>
	/// One load task per memento identity. Dictionary.Add throws if the same identity is scheduled
	/// twice, which is why GetMemento takes an identity out of the queue before scheduling it.
	/// </summary>
	private readonly Dictionary<string, Task<IRootMemento>> _loadingTasks = new();
	/// <summary>
	/// Loaded or created mementos keyed by their runtime type, always accessed under _syncObject.
	/// </summary>
	private readonly Dictionary<Type, IRootMemento> _mementoes = new();
	/// <summary>
	/// Set after Migrate returns and _migratedStorages is assigned, or after migration fails. Readers
	/// and savers wait on it, so they never see pre-migration data when migration succeeds.
	/// </summary>
	private readonly ManualResetEvent _storagesMigrated = new(false);
	private readonly object _syncObject = new();
	private bool _additionalSaveAllRequested;
	private bool _additionalSaveRequested;
	private bool _firstLaunchChecked;
	private bool _loadStarted;
	/// <summary>
	/// Stays null when migration throws, and TryGetStorage then reads every identity straight from
	/// file storage.
	/// </summary>
	private Dictionary<string, DynamicVariantType>? _migratedStorages;
	private bool _saveEnabled;
	/// <summary>
	/// Non-null only while a save pass runs. Concurrent save calls await its Task instead of
	/// starting their own pass.
	/// </summary>
	private TaskCompletionSource<object?>? _saveOperationTaskCompletionSource;
	/// <summary>
	/// Only decides when a DevError is logged, because each timed wait is followed by an unbounded
	/// WaitOne.
	/// </summary>
	private TimeSpan _migrationTimeout = 30.Seconds();

	public PersistenceService(
		IMementoFileStorage mementoFileStorage,
		IMementoesIdentityMap mobileMementoesIdentityMap,
		IStorageTranslator storageTranslator,
		ITaskFactory taskFactory,
		ITaskSchedulersProvider taskSchedulersProvider,
		IMementoFactory mementoFactory,
		IMementoesLoadingQueue mementoesLoadingQueue,
		IMobileStorageMigrator mobileStorageMigrator,
		IBuildConfiguration buildConfiguration,
		IMainThreadDispatcher mainThreadDispatcher,
		IFreeMemoryLogger freeMemoryLogger,
		IFirstLaunchService firstLaunchService)
	{
		_taskFactory = taskFactory;
		_fileStorage = mementoFileStorage;
		_storageTranslator = storageTranslator;
		_mementoFactory = mementoFactory;
		_mementoesIdentityMap = mobileMementoesIdentityMap;
		_mementoesLoadingQueue = mementoesLoadingQueue;
		_storageMigrator = mobileStorageMigrator;
		_buildConfiguration = buildConfiguration;
		_mainThreadDispatcher = mainThreadDispatcher;
		_freeMemoryLogger = freeMemoryLogger;
		_taskSchedulersProvider = taskSchedulersProvider;
		_firstLaunchService = firstLaunchService;
	}

	/// <summary>
	/// The _loadStarted check is not locked. It makes repeated calls from one thread return at
	/// once.
	/// </summary>
	public void LoadAsync()
	{
		if (_loadStarted)
		{
			return;
		}

		_loadStarted = true;

		_logger.Info("Load");
		_taskFactory.StartNew(() =>
		{
			using var _ = StartupPerformanceService.Instance.Measure(
				"PersistenceService.LoadAsync",
				PerformanceEventLevel.L2_Critical,
				PerformanceEventKind.TraceEvent);

			_logger.Info("Load async");

			try
			{
				_migratedStorages = _storageMigrator.Migrate();
			}
			catch (Exception ex)
			{
				// On failure the event is still set so waiters are released, but no queued loads
				// start. Mementos are then loaded only on demand through GetMemento, from
				// unmigrated file storage.
				_logger.Error(ex, "Exception during storage migration");
				_storagesMigrated.Set();

				return;
			}

			_storagesMigrated.Set();
			ScheduleToLoadNextMemento();
		}, _taskSchedulersProvider.ThreadPool);
	}

	/// <summary>
	/// initiatorName is filled with the calling member's name by CallerMemberName and is used only
	/// for logging.
	/// </summary>
	public async Task SaveAsync([CallerMemberName] string initiatorName = "")
	{
		_logger.Info(nameof(SaveAsync) + " invoked by: " + initiatorName);
		await SaveInternalWhileRequested(null);
	}

	public async Task SaveMementoByTypeAsync(
		Type type)
	{
		// Types that are not root mementos are rejected up front, before they can be held in
		// _additionalMementoesToSave.
		if (!type.IsAssignableTo(typeof(IRootMemento)))
		{
			throw new ArgumentException("Type is not a type of a root memento", nameof(type));
		}

		await SaveInternalWhileRequested(type);
	}

	public async Task SaveMementoAsync<TMemento>()
		=> await SaveMementoByTypeAsync(typeof(TMemento));

	/// <summary>
	/// This method runs synchronously.
	/// </summary>
	public IRootMemento GetMementoByType(
		Type mementoType)
	{
		_logger.Info("Getting memento by type: " + mementoType.FullName);

		if (!_loadStarted)
		{
			throw new InvalidOperationException("Attempt to get memento before Load invoked");
		}

		// The timed wait exists only to log a slow migration; the next line still waits as long as
		// it takes.
		if (!_storagesMigrated.WaitOne(_migrationTimeout))
		{
			_logger.DevError($"Storage migration takes more than {_migrationTimeout.Seconds} seconds when getting memento");
		}

		_storagesMigrated.WaitOne();

		var memento = GetMemento(mementoType);
		_logger.Info("Memento obtained: " + mementoType.Name);

		return memento;
	}

	/// <summary>
	/// This method runs synchronously.
	/// </summary>
	public TMemento GetMementoBy<TMemento>()
		where TMemento : IRootMemento, new()
		=> (TMemento)GetMementoByType(typeof(TMemento));

	/// <summary>
	/// Only the first call does anything.
	/// </summary>
	public void EnableSave()
	{
		if (_saveEnabled)
		{
			return;
		}

		_saveEnabled = true;

		// Saves requested before sign-in were held in _additionalMementoesToSave. Here all of
		// them are saved and the call is not awaited.
		if (_additionalMementoesToSave.Any())
		{
			var firstType = _additionalMementoesToSave.First();
			_additionalMementoesToSave.Remove(firstType);
			// Example: held types [A, B, C] make A the first pass while B and C stay listed with
			// the flag set, so the loop in SaveInternalWhileRequested saves B and C together in
			// one more pass.
			_additionalSaveRequested = _additionalMementoesToSave.Any();
			SaveInternalWhileRequested(firstType);
		}
	}

	public void SetMigrationTimeout(TimeSpan timeout)
	{
		_migrationTimeout = timeout;
	}

	private async Task SaveInternalWhileRequested(
		Type? type)
	{
		// Before EnableSave, only typed requests are remembered. A save-all request (null type)
		// made at that time is dropped.
		if (!_saveEnabled)
		{
			if (type is not null
			    && !_additionalMementoesToSave.Contains(type))
			{
				_additionalMementoesToSave.Add(type);
			}

			return;
		}

		_logger.Info("SaveAsync for " + (type == null
			? "all types"
			: "type " + type.Name) + " invoked");

		// Example: while A is being saved, requests for B and for all types both await this same
		// task. The loop then runs one pass with null, because a save-all request outranks the
		// list of types.
		if (_saveOperationTaskCompletionSource != null)
		{
			_logger.Info("SaveAsync _saveOperationTaskCompletionSource is not null");

			_additionalSaveRequested = true;

			if (type == null)
			{
				_additionalSaveAllRequested = true;
			}
			else if (!_additionalMementoesToSave.Contains(type))
			{
				_additionalMementoesToSave.Add(type);
			}

			_logger.Info("SaveAsync _saveOperationTaskCompletionSource  Task starting...");
			await _saveOperationTaskCompletionSource.Task;
			_logger.Info("SaveAsync _saveOperationTaskCompletionSource  Task completed...");
			_logger.Info("SaveAsync return");

			return;
		}

		// Assigned before the first await, so any call made after this point sees a pass in
		// progress.
		_saveOperationTaskCompletionSource = new();

		try
		{
			_logger.Info("SaveAsync SaveInternal starting");

			await SaveInternal(type?.AsArray());

			_logger.Info("SaveAsync SaveInternal starting");

			// Requests made during a pass set the flags again, so the loop keeps running until a
			// pass finishes with nothing new requested.
			while (_additionalSaveRequested)
			{
				_logger.Info("SaveAsync _additionalSaveRequested = true");

				var mementoesToSave = _additionalSaveAllRequested
					? null
					: _additionalMementoesToSave.ToArray();

				// The flags and list are reset before the await, so requests arriving during this
				// pass are kept for the next iteration rather than lost.
				_additionalSaveRequested = false;
				_additionalMementoesToSave.Clear();
				_additionalSaveAllRequested = false;

				_logger.Info("SaveAsync SaveInternal starting");

				await SaveInternal(mementoesToSave);

				_logger.Info("SaveAsync SaveInternal starting");
				_logger.Info("SaveAsync mementoes saved");
			}
		}
		finally
		{
			// Runs in finally so awaiting callers are released even when SaveInternal throws an
			// exception it does not catch.
			_saveOperationTaskCompletionSource.SetResult(true);
			_saveOperationTaskCompletionSource = null;
		}

		_logger.Info("SaveAsync completed");
	}

	/// <summary>
	/// C# lock is reentrant for the same thread, so this can be called from code already holding
	/// _syncObject, as TryCreateMissingMemento and GetMemento do.
	/// </summary>
	private bool TryGetMemento(
		Type mementoType,
		[NotNullWhen(true)] out IRootMemento? memento)
	{
		lock (_syncObject)
		{
			if (_mementoes.TryGetValue(mementoType, out memento))
			{
				return true;
			}
		}

		memento = null;

		return false;
	}

	/// <summary>
	/// The listed storage exceptions are logged and swallowed, so the save loop and its awaiters
	/// carry on; any other exception propagates. ProbablyDiskFullIOException is handed on as an
	/// IOException, so its clause has to stay ahead of the IOException clause.
	/// </summary>
	private async Task SaveInternal(
		IReadOnlyCollection<Type>? mementoesToSave)
	{
		try
		{
			await SaveWithPossibleException(mementoesToSave);
		}
		catch (ProbablyDiskFullIOException exception)
		{
			HandleDiskFullException(exception);
		}
		catch (IOException exception)
		{
			HandleExceptionOnSave(exception);
		}
		catch (UnauthorizedAccessException exception)
		{
			HandleExceptionOnSave(exception);
		}
		catch (ArgumentException exception) when (exception.Message.Contains("numBytes/offset wrong"))
		{
			HandleExceptionOnSave(exception);
		}
	}

	/// <summary>
	/// .NET throws an <see cref="IOException"/> even when the underlying OS exception is about free space.
	/// We can't just check if the exception is related to free space because the information about it is lost.
	/// So this is an attempt to detect if the issue could be related to free space.
	/// </summary>
	private void HandleDiskFullException(IOException exception)
	{
		_logger.Info(exception);
		_logger.Info(_freeMemoryLogger.FormatForLog());
	}

	private void HandleExceptionOnSave(Exception exception)
	{
		_logger.Info(exception, "Save failed. Please ensure you have enough free space and correct access rules on device storage.");
		_logger.Error("Save failed. Please ensure you have enough free space and correct access rules on device storage.");
		_logger.Info(_freeMemoryLogger.FormatForLog());
	}

	private async Task SaveWithPossibleException(
		IReadOnlyCollection<Type>? mementoesToSave)
	{
		// Although this method is async, these waits block the calling thread until migration has
		// finished.
		if (!_storagesMigrated.WaitOne(_migrationTimeout))
		{
			_logger.DevError($"Storage migration takes more than {_migrationTimeout.Seconds} seconds");
		}

		_storagesMigrated.WaitOne();

		KeyValuePair<Type, IRootMemento>[] mementoesClone;

		lock (_syncObject)
		{
			// Copied under the lock so that loads adding mementos during the awaits below do not
			// change the collection being enumerated.
			mementoesClone = _mementoes.ToArray();
		}

		foreach (var keyValuePair in mementoesClone)
		{
			// Only mementos already in memory are saved. A requested type that was never loaded or
			// created is skipped without a message.
			if (mementoesToSave == null
			    || mementoesToSave.Contains(keyValuePair.Key))
			{
				var mementoIdentity = _mementoesIdentityMap.GetMementoIdentity(keyValuePair.Key);
				var memento = keyValuePair.Value;
				var storage = _storageTranslator.TryTranslateToStorage(memento);

				if (storage is not null)
				{
					await _fileStorage.SaveAsync(mementoIdentity, storage);
				}
				else
				{
					// A memento that cannot be translated is skipped with a warning, and the
					// remaining mementos are still saved.
					_logger.Warn($"Can not save memento: {memento.GetType()}, storage is null");
				}
			}
		}
	}

	/// <summary>
	/// Chain the tasks becuase we need mementos in a specific order:
	/// e.g. mementos with symbols first (because some mementos need symbols).
	/// </summary>
	private void ScheduleToLoadNextMemento()
	{
		// Each call dequeues one item and the continuation calls this method again after that load
		// ends, whether it succeeded or faulted. Queued mementos therefore load strictly one at a
		// time, in queue order.
		lock (_syncObject)
		{
			if (_mementoesLoadingQueue.TryDequeue() is { } item)
			{
				ScheduleToLoadMemento(item, true)
					.ContinueWith(_ =>
					{
						ScheduleToLoadNextMemento();
					});
				_logger.Info($"Memento scheduled to load: {item}");
			}

			_logger.Info("All mementoes loaded ");
		}
	}

	private Task<IRootMemento> ScheduleToLoadMemento(
		MementoQueueItem item,
		bool mustCreateMissingMemento)
	{
		// Runs on the thread pool. The task's result is null when nothing was loaded.
		var loadTask = _taskFactory.StartNew(
			() => TryLoadAndKeepMemento(item, mustCreateMissingMemento),
			CancellationToken.None,
			_taskSchedulersProvider.ThreadPool);
		_loadingTasks.Add(item.Identity, loadTask);

		return loadTask;
	}

	/// <summary>
	/// Returns null when there is no storage or translation fails. Only a memento that loaded
	/// successfully is kept.
	/// </summary>
	private IRootMemento? TryLoadAndKeepMemento(
		MementoQueueItem item,
		bool mustCreateMissingMemento)
	{
		IRootMemento? memento = null;

		var mementoIdentity = item.Identity;

		_logger.Info("Loading memento with identity: " + mementoIdentity);
		var storage = TryGetStorage(mementoIdentity);

		// The first memento to be loaded decides first-launch state: no storage for it means first
		// launch. The flag is not locked.
		if (!_firstLaunchChecked)
		{
			_firstLaunchChecked = true;
			var isFirstLaunch = storage is null;
			_firstLaunchService.SetFirstLaunchState(isFirstLaunch);
		}

		if (storage is not null)
		{
			if (_buildConfiguration.ShowTestTools)
			{
				_logger.Info($"Memento content of type `{mementoIdentity}`:\n{storage}");
			}

			memento = (IRootMemento?)_storageTranslator.TryToTranslateToMemento(mementoIdentity, storage);

			if (memento is not null)
			{
				KeepMemento(memento);
			}
		}
		else if (mustCreateMissingMemento)
		{
			// Only queued loads pass true here. The creation is posted to the main thread and not
			// awaited. The GetMemento path passes false and creates the default itself after
			// waiting.
			_mainThreadDispatcher.ExecuteAsync(() => TryCreateMissingMemento(item.Type), "PersistenceService.TryCreateMissingMemento");
		}
		_logger.Info($"Loaded memento with identity: {item}");

		return memento;
	}

	private void TryCreateMissingMemento(Type mementoType)
	{
		lock (_syncObject)
		{
			// Re-checked under the lock because GetMemento may already have created or loaded this
			// type. Without this, KeepMemento would throw on a duplicate key.
			if (TryGetMemento(mementoType, out var loadedMemento))
			{
				return;
			}

			var memento = _mementoFactory.Create(mementoType) as IRootMemento;

			if (memento is null)
			{
				throw new InvalidOperationException($"Memento of type {mementoType} should be {nameof(IRootMemento)}");
			}

			KeepMemento(memento);
		}
	}

	private DynamicVariantType? TryGetStorage(string identity)
	{
		// A migrated copy wins over the file content, so migration results are read even though
		// they were kept only in memory.
		if (_migratedStorages is not null && _migratedStorages.TryGetValue(identity, out var migratedStorage))
		{
			return migratedStorage;
		}

		_logger.Info("Try get from file storage for identity: " + identity);
		return _fileStorage.TryLoad(identity);
	}

	private void KeepMemento(IRootMemento memento)
	{
		var mementoType = memento.GetType();

		lock (_syncObject)
		{
			// Dictionary.Add throws ArgumentException if a memento of this type is already kept.
			_mementoes.Add(mementoType, memento);
		}
	}

	private IRootMemento GetMemento(Type mementoType)
	{
		using var _ = StartupPerformanceService.Instance.Measure(
			"GetMemento " + mementoType.Name,
			PerformanceEventLevel.L1_MemoryAccess,
			PerformanceEventKind.TraceEvent);

		var mementoIdentity = _mementoesIdentityMap.GetMementoIdentity(mementoType);

		Task<IRootMemento> loadTask;

		lock (_syncObject)
		{
			// Not yet scheduled: the identity is taken out of the queue so the chained loader
			// never schedules it a second time, and it is loaded now without main-thread creation.
			if (!_loadingTasks.TryGetValue(mementoIdentity, out var task))
			{
				_logger.Info("Memento was not loaded yet: " + mementoType.Name);
				_mementoesLoadingQueue.Remove(mementoIdentity);
				loadTask = ScheduleToLoadMemento(new MementoQueueItem(mementoIdentity, mementoType), false);
			}
			else
			{
				loadTask = task;
			}
		}

		if (!loadTask.IsCompleted)
		{
			using var __ = StartupPerformanceService.Instance.Measure(
				"Wait for loading: " + mementoType.Name,
				PerformanceEventLevel.L3_SlowResource,
				PerformanceEventKind.TraceEvent);
			// Blocks the caller until the load ends. If the task faulted, Wait throws an
			// AggregateException.
			loadTask.Wait();
			_logger.Info(mementoType.Name + " loaded");
		}

		// If loading produced nothing, a factory-made memento is kept and returned, so every
		// caller gets a memento. The cast throws InvalidCastException if the factory result is not
		// an IRootMemento.
		lock (_syncObject)
		{
			if (TryGetMemento(mementoType, out var loadedMemento))
			{
				return loadedMemento;
			}

			var memento = (IRootMemento)_mementoFactory.Create(mementoType);
			KeepMemento(memento);

			return memento;
		}
	}
}

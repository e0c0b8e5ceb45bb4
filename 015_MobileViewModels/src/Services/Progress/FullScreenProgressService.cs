/*
 * Tracks outstanding loader requests and exposes one flag that stays true while any request is not
 * yet stopped. Each DisplayLoader call creates a ProgressItem, subscribes to its Stopped event and
 * adds it to the set. Stopping the item removes it again. Both paths recompute the flag, and the
 * flag raises IsLoaderVisibleChanged only when its value actually flips.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Services.Progress;

public interface IFullScreenProgressService
{
	bool IsLoaderVisible { get; }

	event Action IsLoaderVisibleChanged;

	IProgressItem DisplayLoader();
}

[Export(InstanceKind.Lazy, typeof(IFullScreenProgressService))]
public class FullScreenProgressService : IFullScreenProgressService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("FullScreenProgressService");

	private readonly HashSet<IProgressItem> _isLoadingItems = [];
	private bool _isLoaderVisible;

	public bool IsLoaderVisible
	{
		get => _isLoaderVisible;
		private set
		{
			// With this guard, adding a second loader while one is already shown recomputes true
			// again but raises no event.
			if (_isLoaderVisible == value) return;

			_isLoaderVisible = value;
			IsLoaderVisibleChanged.Raise();
		}
	}

	public event Action? IsLoaderVisibleChanged;

	public IProgressItem DisplayLoader()
	{
		var progressItem = new ProgressItem();
		progressItem.Stopped += OnLoadingItemStopped;
		_isLoadingItems.Add(progressItem);

		UpdateState();

		return progressItem;
	}

	private void OnLoadingItemStopped(IProgressItem progressItem)
	{
		_isLoadingItems.Remove(progressItem);
		UpdateState();
	}

	private void UpdateState()
	{
		IsLoaderVisible = _isLoadingItems.Count > 0;
		_logger.Info($"IsLoaderVisible: {IsLoaderVisible}");
	}
}

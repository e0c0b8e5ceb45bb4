
/*
 * Exposes a task for main-thread initialization that callers can await.
 */
namespace Core.Tools.Application.InitializeStatus;

public interface IInitializedStatusProvider
{
    Task InitializedMainThreadTask { get; }
}

/*
 * Enqueue accepts raw push data; StartProcessing is a separate, parameterless call.
 */
namespace Mobile.Infrastructure.Pushes.Messages
{
    public interface IPushProcessingService
    {
        void Enqueue(IPushData pushData);
        void StartProcessing();
    }
}

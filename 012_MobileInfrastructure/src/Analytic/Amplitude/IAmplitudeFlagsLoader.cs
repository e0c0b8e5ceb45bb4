
/*
 * Loads flags as string pairs for an optional context, device and user.
 */
namespace Mobile.Infrastructure.Analytic.Amplitude
{
    public interface IAmplitudeFlagsLoader
    {
        Task<Dictionary<string, string>> LoadFlagsAsync(string? context, string? deviceId, string? userId);
    }
}

/*
 * Reads the device's Android ID from secure settings once, at construction, and exposes it as Id;
 * it falls back to "unknown" when the lookup returns null.
 */
using Android.Provider;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Infrastructure.Instrumentation;

public class DroidUserMachineIdProvider : IUserMachineIdProvider
{
    public DroidUserMachineIdProvider(IDroidApplication droidApplication)
    {
        Id = Settings.Secure.GetString(droidApplication.ContentResolver.NotNull(), Settings.Secure.AndroidId) ?? "unknown";
    }

    public string Id { get; }
}

using System;

namespace Mobile.AlgoModel.SymbolsApi.Big;

/// <summary>
/// Answers the algo thread's requests for symbol settings; disposing it stops answering.
/// </summary>
public interface IBigSymbolSettingsController : IDisposable
{
}

/*
 * Immutable record that bundles one algo file's bytes with its metadata and flags.
 */
using Mobile.Domain.Algo;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

/// <summary>
/// Record equality compares Data by array reference, not by byte contents.
/// </summary>
public record AlgoFile(
    string NameWithoutExtension,
    string MetadataJson,
    string DataWithoutMetadataHashSum,
    AlgoType Type,
    byte[] Data,
    bool ProtectedForUser
);

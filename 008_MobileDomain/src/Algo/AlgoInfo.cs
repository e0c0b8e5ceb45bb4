/*
 * Immutable record pairing an algorithm's local title and numeric id with its type.
 */
using System;

namespace Mobile.Domain.Algo
{
    public record AlgoInfo(string LocalTitle, long AlgorithmId, AlgoType Type);
}

/*
 * Persists one parameter memento of type T per DrawingType as a single root memento, and the class
 * map below stores the Parameters property as a dictionary.
 */
using System.Collections.Generic;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings;

public sealed class DrawingParametersCollectionMemento<T> : IRootMemento, IStorableMemento where T : DrawingParametersMemento
{
    /// <summary>
    /// Starts empty, so a type that was never saved has no entry.
    /// </summary>
    public Dictionary<DrawingType, T> Parameters { get; set; } = new();
}

public sealed class DrawingParametersCollectionMementoMap<T> : ClassMap<DrawingParametersCollectionMemento<T>> where T : DrawingParametersMemento
{
    public DrawingParametersCollectionMementoMap()
    {
        MapAsDictionary(nameof(DrawingParametersCollectionMemento<T>.Parameters), t => t.Parameters, (t, value) => t.Parameters = value);
    }
}

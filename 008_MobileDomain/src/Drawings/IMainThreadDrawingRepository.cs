/*
 * Holds drawings as repository items and manages them: add one by symbol and type (addedFromChart
 * defaults to false), duplicate one or create one from a prototype by id, remove one, and delete
 * all prototypes. The repository is disposable.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections;
using System;

namespace Mobile.Domain.Drawings
{
    public interface IMainThreadDrawingRepository : IDisposable
    {
        IRepositoryItems<IMainThreadDrawing> Items { get; }
        void AddDrawing(string symbolName, DrawingInfoBase drawingType, bool addedFromChart = false);
        void DuplicateDrawing(string originalDrawingId);
        void CreateDrawingFromPrototype(string prototypeDrawingId);
        void Remove(IMainThreadDrawing drawing);
        void DeleteDrawingPrototypes();
    }
}

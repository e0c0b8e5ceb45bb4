/*
 * Keeps the stored last-edited level settings in step with the drawings on the chart. It listens
 * for level changes on every drawing in the repository, attaching to drawings as they are added
 * and detaching as they are removed. On each change it copies the drawing's current levels into
 * the store for that kind of drawing. Fibonacci fans have separate price and time levels and use
 * their own store.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciFan;
using Mobile.Domain.Drawings.FibonacciFan.Levels;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Drawings.Levels;

[Export(InstanceKind.SingleInstance, typeof(ILastEditedLevelsObserver))]
public class LastEditedLevelsObserver : ILastEditedLevelsObserver
{
    private readonly IMainThreadDrawingRepository _drawingRepository;
    private readonly ILastEditedFibonacciFanLevels _lastEditedFibonacciFanLevels;
    private readonly ILastEditedLevelsProvider _lastEditedLevelsProvider;

    public LastEditedLevelsObserver(IMainThreadDrawingRepository drawingRepository,
        ILastEditedLevelsProvider lastEditedLevelsProvider, ILastEditedFibonacciFanLevels lastEditedFibonacciFanLevels)
    {
        _drawingRepository = drawingRepository;
        _lastEditedLevelsProvider = lastEditedLevelsProvider;
        _lastEditedFibonacciFanLevels = lastEditedFibonacciFanLevels;
        // Drawings already in the repository are attached before the added and removed handlers
        // are hooked up.
        Subscribe(_drawingRepository.Items);
        _drawingRepository.Items.ItemsAdded += Subscribe;
        _drawingRepository.Items.ItemsRemoved += Unsubscribe;
    }

    private void Unsubscribe(IReadOnlyCollection<IMainThreadDrawing> drawings)
    {
        foreach (var drawing in drawings.OfType<IDrawingWithLevels>())
        {
            drawing.LevelsUpdated -= OnLevelsUpdated;
        }

        foreach (var fibonacciFan in drawings.OfType<IMainThreadFibonacciFan>())
        {
            fibonacciFan.LevelsUpdated -= OnLevelsUpdated;
        }
    }

    private void Subscribe(IReadOnlyCollection<IMainThreadDrawing> drawings)
    {
        foreach (var drawing in drawings.OfType<IDrawingWithLevels>())
        {
            // The event's delegate type selects which OnLevelsUpdated overload is used, so each
            // kind of drawing reaches its own handler.
            drawing.LevelsUpdated += OnLevelsUpdated;
        }

        foreach (var fibonacciFan in drawings.OfType<IMainThreadFibonacciFan>())
        {
            fibonacciFan.LevelsUpdated += OnLevelsUpdated;
        }
    }

    private void OnLevelsUpdated(IDrawingWithLevels drawingWithLevels)
    {
        // The provider picks the store by drawing type and throws for a drawing it does not match.
        _lastEditedLevelsProvider.GetLevels(drawingWithLevels).SetLevels(drawingWithLevels.Levels);
    }

    private void OnLevelsUpdated(IMainThreadFibonacciFan fibonacciFan)
    {
        _lastEditedFibonacciFanLevels.SetLevels(fibonacciFan.PriceLevels, fibonacciFan.TimeLevels);
    }

    public void Dispose()
    {
        _drawingRepository.Items.ItemsAdded -= Subscribe;
        _drawingRepository.Items.ItemsRemoved -= Unsubscribe;
        // Detaches from the drawings still in the repository after the collection handlers are
        // removed.
        Unsubscribe(_drawingRepository.Items);
    }
}

/*
 * A container-exported factory that wraps a symbol-name delegate in a DrawingFilter, passing the
 * delegate itself rather than a fixed name.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Repositories.Collections.Filtering;
using System;

namespace Mobile.ViewModels.Chart.Drawings;

[Export(typeof(IDrawingFilterFactory))]
public class DrawingFilterFactory : IDrawingFilterFactory
{
    public IRepositoryItemsFilter<IMainThreadDrawing> Create(Func<string> getSymbolName)
    {
        return new DrawingFilter(getSymbolName);
    }
}

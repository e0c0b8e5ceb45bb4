/*
 * Wraps a plain delegate in the converter interface, so lambdas can feed factories that expect a
 * converter object.
 */
using System;

namespace Mobile.Domain.Repositories.Collections.Converting
{
    public interface IRepositoryItemsConverterFactory
    {
        IRepositoryItemsConverter<TSource, TResult> Create<TSource, TResult>(
            Func<TSource, TResult> converterFunc);
    }
}

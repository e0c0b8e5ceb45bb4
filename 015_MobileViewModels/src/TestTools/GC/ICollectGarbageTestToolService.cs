/*
 * Test tool service that collects garbage asynchronously and returns a task the caller can await.
 */
using System;

namespace Mobile.ViewModels.TestTools.GC
{
    public interface ICollectGarbageTestToolService
    {
        System.Threading.Tasks.Task CollectGarbageAsync();
    }
}

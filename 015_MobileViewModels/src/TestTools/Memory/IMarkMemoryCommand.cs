using System;

namespace Mobile.ViewModels.TestTools.Memory;

public interface IMarkMemoryCommand : IDisposable
{
}

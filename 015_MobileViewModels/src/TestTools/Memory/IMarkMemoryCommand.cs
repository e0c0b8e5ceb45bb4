/*
 * A disposable command type for the mark memory test tool, with no members of its own.
 */
using System;
using Core.Binding.Core;

namespace Mobile.ViewModels.TestTools.Memory;

public interface IMarkMemoryCommand : IDisposable, IMobileCommand
{
}

/*
 * A disposable command type for the mark memory measurement enable tool, declaring no members of
 * its own.
 */
using System;
using Core.Binding.Core;

namespace Mobile.ViewModels.TestTools.Memory;

public interface IMarkMemoryMeasurementEnableCommand : IDisposable, IMobileCommand
{
}

using System;

namespace Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

public interface ITroubleshootingClickCommand : IDisposable
{
}

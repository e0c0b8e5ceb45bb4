/*
 * Builds color swatch view models, passing each the injected relay command factory so it can
 * create its SelectCommand; the InstanceKind.New export gives each importer its own factory
 * instance.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Controls.ColorPicker;

[Export(InstanceKind.New, typeof(IColorViewModelFactory))]
public class ColorViewModelFactory : IColorViewModelFactory
{
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public ColorViewModelFactory(IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
    }

    public IColorViewModel Create(in Argb argb)
    {
        return new ColorViewModel(argb, _mobileRelayCommandFactory);
    }
}

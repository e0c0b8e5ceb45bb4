/*
 * Exposes an indicator panel's line view models as an asserting observable collection the view can
 * bind to, and is disposable.
 */
using Mobile.AlgoModel.Extensions;
using Mobile.Domain.Repositories.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.Panels.Indicators
{
	public interface IIndicatorLineCollectionViewModel : IDisposable
	{
		ObservableCollectionWithAsserts<IIndicatorLineViewModel> IndicatorLines { get; }
	}
}

/*
 * Creates the default IndicatorJson for an indicator's metadata under the given guid.
 */
using Core.Container;
using Mobile.AlgoModel.Extensions;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Chart.JsonObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Chart.Settings;

public interface IDefaultIndicatorJsonFactory
{
    IndicatorJson Create(string guid, IndicatorMetadata metadata);
}

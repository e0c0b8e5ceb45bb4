/*
 * Maps a manufacturer and model string to a Samsung product series name. A manufacturer other than
 * Samsung gets a fixed message. Otherwise the model is tested against marketing-name prefixes such
 * as "Galaxy S" and model-code prefixes such as "SM-G9" in one ordered switch, falling back to
 * "Unclassified". The class is static and keeps no state, so each result depends only on the two
 * arguments.
 */
using System;

namespace Mobile.Infrastructure.DeviceInformation;

using Microsoft.Maui.Devices;

public static class SamsungDeviceInfo
{
    /// <summary>
    /// Every comparison ignores case. A null manufacturer gives "Not a Samsung device", while a
    /// null model with a Samsung manufacturer throws on the first StartsWith call.
    /// </summary>
    public static string GetSamsungSeries(string manufacturer, string model)
    {
        // "Samsung" and "SAMSUNG" both match; any other value, including one with extra spaces,
        // returns the fixed message before the model is looked at.
        if (!string.Equals(manufacturer, "samsung", StringComparison.OrdinalIgnoreCase))
            return "Not a Samsung device";

        // The first arm that matches wins, so order matters. "Galaxy Tab Active" is tested before
        // "Galaxy Tab A", which it also starts with. "SM-F7" and "SM-F9" give "Galaxy Z" before
        // the wider "SM-F" gives "Galaxy F", so SM-F926 is Galaxy Z and SM-F415 is Galaxy F. The
        // XCover code SM-G525F is matched before "SM-G5" would put it under Galaxy J.
        return model switch
        {
            _ when model.StartsWith("Galaxy S", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G9", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-S9", StringComparison.OrdinalIgnoreCase) => "Galaxy S",

            _ when model.StartsWith("Galaxy Tab S", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-X7", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-X8", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-X9", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T8", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T9", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-P6", StringComparison.OrdinalIgnoreCase) => "Galaxy Tab S",

            _ when model.StartsWith("Galaxy Note", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-N", StringComparison.OrdinalIgnoreCase) => "Galaxy Note",

            _ when model.StartsWith("Galaxy Z", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-F7", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-F9", StringComparison.OrdinalIgnoreCase) => "Galaxy Z",

            _ when model.StartsWith("Galaxy A", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-A", StringComparison.OrdinalIgnoreCase) => "Galaxy A",

            _ when model.StartsWith("Galaxy Tab Active", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T6", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T575", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T390", StringComparison.OrdinalIgnoreCase) => "Galaxy Tab Active",

            _ when model.StartsWith("Galaxy Tab A", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T290", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T295", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T500", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T505", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T225", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T227", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T350", StringComparison.OrdinalIgnoreCase) => "Galaxy Tab A",

            _ when model.StartsWith("Galaxy M", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-M", StringComparison.OrdinalIgnoreCase) => "Galaxy M",

            _ when model.StartsWith("Galaxy Tab M", StringComparison.OrdinalIgnoreCase) => "Galaxy Tab M",

            _ when model.StartsWith("Galaxy Tab E", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-T560", StringComparison.OrdinalIgnoreCase) => "Galaxy Tab E",

            _ when model.StartsWith("Galaxy TabPro S", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-W700", StringComparison.OrdinalIgnoreCase) |
                   model.StartsWith("SM-W708", StringComparison.OrdinalIgnoreCase) => "Galaxy TabPro S",

            _ when model.StartsWith("Galaxy XCover", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("GT-S5690", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G390F", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G398F", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G388F", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G350E", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G525F", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G730F", StringComparison.OrdinalIgnoreCase) => "Galaxy XCover",

            _ when model.StartsWith("Galaxy J", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-J", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G5", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-G6", StringComparison.OrdinalIgnoreCase) => "Galaxy J",

            _ when model.StartsWith("Galaxy F", StringComparison.OrdinalIgnoreCase) ||
                   model.StartsWith("SM-F", StringComparison.OrdinalIgnoreCase) => "Galaxy F",

            _ => "Unclassified"
        };
    }
}

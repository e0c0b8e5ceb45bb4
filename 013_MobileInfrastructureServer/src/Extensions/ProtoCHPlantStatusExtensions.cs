/*
 * Converts the account server's plant status into the domain's PlantStatus, with one case for each
 * named proto value.
 */
using System;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Copy.PlantStatuses;

namespace Mobile.Infrastructure.Server.Extensions
{
    public static class ProtoCHPlantStatusExtensions
    {
        /// <summary>
        /// A read-only plant lets the user look but not trade (Guest); a disabled plant is cut off
        /// (Isolated).
        /// </summary>
        public static PlantStatus ToDomain(this ProtoCHPlantStatus protoPlantStatus)
        {
            switch (protoPlantStatus)
            {
                // Unknown maps to its own status and does not count as an error.
                case ProtoCHPlantStatus.PLANT_STATUS_UNKNOWN:
                    return PlantStatus.Unknown;
                case ProtoCHPlantStatus.PLANT_STATUS_FULL:
                    return PlantStatus.Full;
                case ProtoCHPlantStatus.PLANT_STATUS_READ_ONLY:
                    return PlantStatus.Guest;
                case ProtoCHPlantStatus.PLANT_STATUS_DISABLED:
                    return PlantStatus.Isolated;
                // Any other value, including a number the enum does not name, throws
                // ArgumentOutOfRangeException rather than becoming Unknown.
                default:
                    throw new ArgumentOutOfRangeException(nameof(protoPlantStatus), protoPlantStatus, null);
            }
        }
    }
}

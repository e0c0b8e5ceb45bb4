/*
 * Migrate takes no input and returns a string-keyed dictionary of DynamicVariantType values.
 */
using Core.Mapper;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Persistence.Migration
{
    public interface IMobileStorageMigrator
    {
        Dictionary<string, DynamicVariantType> Migrate();
    }
}

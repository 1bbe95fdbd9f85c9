/*
 * Holds a list of registry entries whose names are values of the enum type TEnum.
 */
using System.Collections.Generic;

namespace SelsaVel.CloudStorage.Interfaces
{
    public interface ICloudAccountRegistryCollection<TEnum>
    {
        List<ICloudAccountRegistryKeys<TEnum>> ICloudAccountRegistryKeys { get; set; }
    }
}

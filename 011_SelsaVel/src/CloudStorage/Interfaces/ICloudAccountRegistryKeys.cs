/*
 * Pairs a registry name of type TEnum with an untyped value.
 */
namespace SelsaVel.CloudStorage.Interfaces
{
    public interface ICloudAccountRegistryKeys<TEnum>
    {
        TEnum RegistryName { get; set; }

        object RegistryValue { get; set; }
    }
}

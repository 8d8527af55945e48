/*
 * Enumerates registry key kinds; None, being zero, is the enum's default value.
 */
namespace Elmebex.Wacs.Common.Util.Data
{
    public enum WacsRegistryKeyType
    {
        None = 0,
        Config = 1,
        Client = 2,
        Chart = 3,
    }
}

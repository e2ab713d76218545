/*
 * Names the states a catalog can have, with fixed numeric values.
 */
namespace LanleVel.CatalogManager.Models
{
    public enum CatalogStatus
    {
        Enabled = 0,
        Disabled = 1,
        Test = 2,
        Legacy = 4,

    }
}

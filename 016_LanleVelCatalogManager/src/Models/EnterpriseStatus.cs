/*
 * Names the states an enterprise can have, with fixed numeric values.
 */
namespace LanleVel.CatalogManager.Models
{
    public enum EnterpriseStatus
    {
        Enabled = 0,
        Disabled = 1,
        Private = 2,
        
    }
}

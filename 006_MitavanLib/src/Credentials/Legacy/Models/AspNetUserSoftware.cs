/*
 * Links a user to one entry of a company's software, pointing at AspNetCompaniesSoftware through
 * CompanySoftwareId rather than at AspNetSoftware itself.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class AspNetUserSoftware
{
    public int Id { get; set; }

    public string UserId { get; set; }

    public int CompanySoftwareId { get; set; }

    public virtual AspNetCompaniesSoftware CompanySoftware { get; set; }

    public virtual AspNetUser User { get; set; }
}

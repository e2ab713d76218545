/*
 * Ties a user to one company and one location. It has no Id of its own; UserId matches the single
 * AspNetUserLocation reference on AspNetUser.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class AspNetUserLocation
{
    public string UserId { get; set; } = null!;

    public int CompanyId { get; set; }

    public int LocationId { get; set; }

    public virtual AspNetCompany Company { get; set; } = null!;

    public virtual AspNetLocation Location { get; set; } = null!;

    public virtual AspNetUser User { get; set; } = null!;
}

/*
 * Stores one ClaimType and ClaimValue pair for a user, linked by the required UserId and User
 * reference.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class AspNetUserClaim
{
    public int Id { get; set; }

    public string UserId { get; set; } = null!;

    public string ClaimType { get; set; }

    public string ClaimValue { get; set; }

    public virtual AspNetUser User { get; set; } = null!;
}

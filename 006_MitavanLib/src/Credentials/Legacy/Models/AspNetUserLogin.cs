/*
 * Records an external login for a user as a LoginProvider and ProviderKey pair, linked by UserId
 * and without an Id property of its own.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class AspNetUserLogin
{
    public string LoginProvider { get; set; } = null!;

    public string ProviderKey { get; set; } = null!;

    public string UserId { get; set; } = null!;

    public virtual AspNetUser User { get; set; } = null!;
}

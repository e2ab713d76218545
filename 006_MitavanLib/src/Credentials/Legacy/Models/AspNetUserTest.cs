/*
 * Pairs a user with an integer EnterpriseId; unlike UserId, that id has no matching reference
 * property.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class AspNetUserTest
{
    public int Id { get; set; }

    public string UserId { get; set; } = null!;

    public int EnterpriseId { get; set; }

    public virtual AspNetUser User { get; set; } = null!;
}

/*
 * Keeps a dated free-text note for one user, where the Note text is optional and UserId is
 * required.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;

public class AspNetUserNote
{
    public int Id { get; set; }

    public string Note { get; set; }

    public DateTime Date { get; set; }

    public string UserId { get; set; } = null!;

    public virtual AspNetUser User { get; set; } = null!;
}

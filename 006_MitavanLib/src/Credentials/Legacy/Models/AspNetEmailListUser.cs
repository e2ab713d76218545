/*
 * Joins one email list to one user through ListId. The user side is optional, so UserId may be
 * null.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetEmailListUser
{
    public int Id { get; set; }

    public int ListId { get; set; }

    public string? UserId { get; set; }

    public virtual AspNetEmailList List { get; set; } = null!;

    public virtual AspNetUser? User { get; set; }
}

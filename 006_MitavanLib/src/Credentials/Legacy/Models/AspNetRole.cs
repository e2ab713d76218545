/*
 * Named role keyed by a string Id, with its users held in a collection that starts empty.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetRole
{
    public string Id { get; set; } = null!;

    public string? Name { get; set; }

    public virtual ICollection<AspNetUser> Users { get; set; } = new List<AspNetUser>();
}

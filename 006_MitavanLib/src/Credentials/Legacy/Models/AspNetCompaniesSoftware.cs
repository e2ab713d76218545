/*
 * Records a company's subscription to one software product, with an expiry date and a license
 * count. Logins and user assignments hang off this record, and both collections start empty, so a
 * new entity never holds a null list.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetCompaniesSoftware
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public int SoftwareId { get; set; }

    public DateTime Expires { get; set; }

    public int Licenses { get; set; }

    public virtual ICollection<AspNetLogin> AspNetLogins { get; set; } = new List<AspNetLogin>();

    public virtual ICollection<AspNetUserSoftware> AspNetUserSoftwares { get; set; } = new List<AspNetUserSoftware>();

    public virtual AspNetCompany Company { get; set; } = null!;

    public virtual AspNetSoftware Software { get; set; } = null!;
}

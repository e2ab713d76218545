/*
 * Entity model for one dated history entry about a user within a company, holding a description
 * and an admin email, navigable to both.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;

public class UserHistoryLog
{
    public int Id { get; set; }

    public string UserId { get; set; } = null;

    public int CompanyId { get; set; }

    public string Description { get; set; }

    public string AdminEmail { get; set; }

    public DateTime Date { get; set; }

    public virtual AspNetCompany Company { get; set; } = null;

    public virtual AspNetUser User { get; set; } = null;
}

/*
 * Logs one dated description against a company, storing AdminEmail as plain text rather than as a
 * link to a user record.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;

public class CompanyHistoryLog
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public string Description { get; set; }

    public string AdminEmail { get; set; }

    public DateTime Date { get; set; }

    public virtual AspNetCompany Company { get; set; } = null!;
}

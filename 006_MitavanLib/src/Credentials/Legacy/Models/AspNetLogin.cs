/*
 * Logs a user's run of a company software subscription: last run time, machine name, MAC, OS, IP,
 * versions and data path, and whether and when it signed out. It refers to AspNetCompaniesSoftware
 * through CompanySoftwareId, not directly to the product.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetLogin
{
    public int Id { get; set; }

    public string? UserId { get; set; }

    public int CompanySoftwareId { get; set; }

    public DateTime LastRun { get; set; }

    public string? Mac { get; set; }

    public string? SystemName { get; set; }

    public string? Os { get; set; }

    public string? Ipaddress { get; set; }

    public bool SignedOut { get; set; }

    public DateTime? SignedOutDate { get; set; }
    public string? SoftwareVersion { get; set; }

    public string? PmaccessVersion { get; set; }

    public string? DataPath { get; set; }

    public virtual AspNetCompaniesSoftware CompanySoftware { get; set; } = null!;

    public virtual AspNetUser? User { get; set; }
}

/*
 * Holds a dated message with a title for one company, optionally tied to a single user. CompanyId
 * is required, and a null UserId leaves User empty.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetCompaniesNotification
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public DateTime Date { get; set; }

    public string? Title { get; set; }

    public string? Message { get; set; }

    public string? UserId { get; set; }

    public virtual AspNetCompany Company { get; set; } = null!;

    public virtual AspNetUser? User { get; set; }
}

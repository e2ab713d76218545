/*
 * Dated message with a title and an optional UserId. Unlike the company notification, it has no
 * CompanyId.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetNotification
{
    public int Id { get; set; }

    public DateTime Date { get; set; }

    public string? Title { get; set; }

    public string? Message { get; set; }

    public string? UserId { get; set; }

    public virtual AspNetUser? User { get; set; }
}

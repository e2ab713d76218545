/*
 * Error report tied to one software product and optionally to a user, with its type, message and
 * extra details plus review state. Reviewed and ReviewedDate are separate fields, so either can be
 * set without the other.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetError
{
    public int Id { get; set; }

    public DateTime Date { get; set; }

    public bool Reviewed { get; set; }

    public DateTime? ReviewedDate { get; set; }

    public string? Solution { get; set; }

    public string? Additonal { get; set; }

    public int SoftwareId { get; set; }

    public string? UserId { get; set; }

    public string? Type { get; set; }

    public string? Message { get; set; }

    public virtual AspNetSoftware Software { get; set; } = null!;

    public virtual AspNetUser? User { get; set; }
}

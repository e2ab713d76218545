/*
 * Stores one titled, dated message tied to a software record by SoftwareId and, through UserId, to
 * a user.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;

public class AspNetSoftwaresNotification
{
    public int Id { get; set; }

    public int SoftwareId { get; set; }

    public string UserId { get; set; }

    public string Title { get; set; } = null!;

    public string Message { get; set; } = null!;

    public DateTime Date { get; set; }

    public virtual AspNetSoftware Software { get; set; } = null!;

    /// <summary>
    /// Unlike Software, User has no null-forgiving initializer, so a notification may leave it
    /// unset.
    /// </summary>
    public virtual AspNetUser User { get; set; }
}

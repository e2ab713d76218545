/*
 * Join entity that pairs one Schedule with one email list by their ids, with navigation properties
 * to both.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

public class SchedulesEmailList
{
    public int Id { get; set; }

    public int EmailListId { get; set; }

    public int ScheduleId { get; set; }

    // nav
    public virtual AspNetEmailList EmailList { get; set; } = null;

    public virtual Schedule Schedule { get; set; } = null;
}

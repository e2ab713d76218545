/*
 * Named email list whose members are AspNetEmailListUser rows and which is linked to schedules
 * through SchedulesEmailList rows.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetEmailList
{
    public int Id { get; set; }

    public string? Name { get; set; }

    public virtual ICollection<AspNetEmailListUser> AspNetEmailListUsers { get; set; } = new List<AspNetEmailListUser>();

    public virtual ICollection<SchedulesEmailList> SchedulesEmailLists { get; set; } = new List<SchedulesEmailList>();
}

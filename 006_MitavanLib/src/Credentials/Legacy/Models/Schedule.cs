/*
 * Entity model for a named schedule that starts at StartAt and repeats every IntervalInHours,
 * linked to email lists through SchedulesEmailList rows.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;
using System.Collections.Generic;

public class Schedule
{
    public int Id { get; set; }

    public string Name { get; set; } = null;

    public DateTime StartAt { get; set; }

    public int IntervalInHours { get; set; }

    /// <summary>
    /// Nullable, so an unset value stays distinct from false.
    /// </summary>
    public bool? Enabled { get; set; }

    public string Url { get; set; }

    // nav
    public virtual ICollection<SchedulesEmailList> SchedulesEmailLists { get; set; } = new List<SchedulesEmailList>();
}

/*
 * Holds one help question with its answer, optional video text and a date; tags attach through
 * HelpFaqsTag rows in HelpFaqsTags, which starts empty.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;
using System.Collections.Generic;

public class HelpFaq
{
    public int Id { get; set; }

    public string Question { get; set; } = null!;

    public string Answer { get; set; } = null!;

    public string Video { get; set; }

    public DateTime Date { get; set; }

    public virtual ICollection<HelpFaqsTag> HelpFaqsTags { get; set; } = new List<HelpFaqsTag>();
}

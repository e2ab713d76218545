/*
 * Names one help tag, and its FAQs come through the HelpFaqsTags join list, which starts empty.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System.Collections.Generic;

public class HelpTag
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public virtual ICollection<HelpFaqsTag> HelpFaqsTags { get; set; } = new List<HelpFaqsTag>();
}

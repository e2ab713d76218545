/*
 * Join record that links one FAQ to one tag by FaqId and TagId, so each FAQ can carry many tags
 * and each tag many FAQs.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class HelpFaqsTag
{
    public int Id { get; set; }

    public int FaqId { get; set; }

    public int TagId { get; set; }

    public virtual HelpFaq Faq { get; set; } = null!;

    public virtual HelpTag Tag { get; set; } = null!;
}

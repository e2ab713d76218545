/*
 * Stores one user's settings for one software record as a byte array, linking both the user and
 * the software.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class AspNetUserSetting
{
    public int Id { get; set; }

    public string UserId { get; set; }

    public int SoftwareId { get; set; }

    public byte[] Settings { get; set; }

    public virtual AspNetSoftware Software { get; set; }

    public virtual AspNetUser User { get; set; }
}

/*
 * Holds one user's server address and port, a data path, raw ActiveCatalogs bytes and
 * PrintTemplates text, linked by UserId to AspNetUser's single reference.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;


public class AspNetUserServerSetting
{
    public string UserId { get; set; } = null!;

    public string ServerAddress { get; set; } = null!;

    public int ServerPort { get; set; }

    public string DataPath { get; set; }

    public byte[] ActiveCatalogs { get; set; }

    public string PrintTemplates { get; set; } = null!;

    public virtual AspNetUser User { get; set; } = null!;
}

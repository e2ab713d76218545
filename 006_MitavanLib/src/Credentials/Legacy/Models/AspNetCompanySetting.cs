/*
 * Stores one company's server address and port, data path, print templates and name. ServerPort is
 * a non-nullable int, so an unset port reads as zero.
 */
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetCompanySetting
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public string? ServerAddress { get; set; }

    public int ServerPort { get; set; }

    public string? DataPath { get; set; }

    public string? PrintTemplates { get; set; }
    public string? Name { get; set; }

    public virtual AspNetCompany Company { get; set; } = null!;
}

/*
 * Links a company to a user. CompanyId is required, while UserId may be null, matching the
 * optional User navigation.
 */
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetCompaniesManager
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public string? UserId { get; set; }

    public virtual AspNetCompany Company { get; set; } = null!;

    public virtual AspNetUser? User { get; set; }
}

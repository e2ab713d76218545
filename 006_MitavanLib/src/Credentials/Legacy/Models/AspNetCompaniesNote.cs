/*
 * Stores a dated free-text note for one company, tied through CompanyId to its required Company
 * navigation.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetCompaniesNote
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public string? Note { get; set; }

    public DateTime Date { get; set; }

    public virtual AspNetCompany Company { get; set; } = null!;
}

/*
 * Tracks testing of a published catalog version for an enterprise: the publish date, an optional
 * test date and the tester. It has no navigation properties, and IsTested is a byte rather than a
 * bool.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetQualityControl
{
    public int Id { get; set; }

    public long EnterpriseId { get; set; }

    public string? EnterpriseName { get; set; }

    public string? EnterpriseCode { get; set; }

    public long CatalogId { get; set; }

    public string? CatalogName { get; set; }

    public string? CatalogCode { get; set; }

    public string? CatalogVersion { get; set; }

    public DateTime PublishedDate { get; set; }

    public DateTime? TestedDate { get; set; }

    public byte IsTested { get; set; }

    public string? TesterName { get; set; }
}

/*
 * Records a user's request about a part number in one software's data, together with its review
 * state: the Reviewed flag, Response text and a nullable ResponseDate.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;

public class DataChangeRequest
{
    public int Id { get; set; }

    public string UserId { get; set; } = null!;

    public int SoftwareId { get; set; }

    public string EnterpriseName { get; set; }

    public string CatalogName { get; set; }

    public string PartNumber { get; set; } = null!;

    public string Problem { get; set; } = null!;

    /// <summary>
    /// DateUpdated is a string, not a DateTime, so no date format is checked here.
    /// </summary>
    public string DateUpdated { get; set; }

    public string Comments { get; set; }

    public bool Reviewed { get; set; }

    public string Response { get; set; }

    /// <summary>
    /// ResponseDate stays null until it is set, while Date is non-nullable and holds
    /// DateTime.MinValue when left unassigned.
    /// </summary>
    public DateTime? ResponseDate { get; set; }

    public DateTime Date { get; set; }

    public virtual AspNetSoftware Software { get; set; } = null!;

    public virtual AspNetUser User { get; set; } = null!;
}

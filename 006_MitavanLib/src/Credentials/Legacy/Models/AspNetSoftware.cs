/*
 * Holds one software record: an integer Id, a required Name, optional Photo bytes and Alias, and
 * six collections of records that point back to it by software.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System.Collections.Generic;

public class AspNetSoftware
{
    public int Id { get; set; }

    /// <summary>
    /// Name starts null despite its non-nullable type, because the null-forgiving initializer only
    /// silences the compiler, so callers must assign it.
    /// </summary>
    public string Name { get; set; } = null!;
    public byte[] Photo { get; set; }
    public string Alias { get; set; }

    /// <summary>
    /// Each collection starts as an empty List, so new items can be added to a fresh instance
    /// without a null check.
    /// </summary>
    public virtual ICollection<AspNetCompaniesSoftware> AspNetCompaniesSoftwares { get; set; } = new List<AspNetCompaniesSoftware>();

    public virtual ICollection<AspNetError> AspNetErrors { get; set; } = new List<AspNetError>();

    public virtual ICollection<AspNetSoftwaresFile> AspNetSoftwaresFiles { get; set; } = new List<AspNetSoftwaresFile>();

    public virtual ICollection<AspNetSoftwaresNotification> AspNetSoftwaresNotifications { get; set; } = new List<AspNetSoftwaresNotification>();

    public virtual ICollection<AspNetUserSetting> AspNetUserSettings { get; set; } = new List<AspNetUserSetting>();

    public virtual ICollection<DataChangeRequest> DataChangeRequests { get; set; } = new List<DataChangeRequest>();
}

/*
 * Company entity at the center of the model: managers, notes, notifications, software
 * subscriptions, settings, locations, user locations, history logs and users all point back to it.
 * Every collection starts as an empty list, so code can add to a new company before it is saved.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetCompany
{
    public int Id { get; set; }

    /// <summary>
    /// OldId and V4id are optional and independent of Id, which EF Core treats as the key by
    /// convention.
    /// </summary>
    public int? OldId { get; set; }

    public string? Name { get; set; }

    public byte[]? Photo { get; set; }

    public string? V4id { get; set; }

    public virtual ICollection<AspNetCompaniesManager> AspNetCompaniesManagers { get; set; } = new List<AspNetCompaniesManager>();

    public virtual ICollection<AspNetCompaniesNote> AspNetCompaniesNotes { get; set; } = new List<AspNetCompaniesNote>();

    public virtual ICollection<AspNetCompaniesNotification> AspNetCompaniesNotifications { get; set; } = new List<AspNetCompaniesNotification>();

    public virtual ICollection<AspNetCompaniesSoftware> AspNetCompaniesSoftwares { get; set; } = new List<AspNetCompaniesSoftware>();

    public virtual ICollection<AspNetCompanySetting> AspNetCompanySettings { get; set; } = new List<AspNetCompanySetting>();

    public virtual ICollection<AspNetLocation> AspNetLocations { get; set; } = new List<AspNetLocation>();

    public virtual ICollection<AspNetUserLocation> AspNetUserLocations { get; set; } = new List<AspNetUserLocation>();

    public virtual ICollection<CompanyHistoryLog> CompanyHistoryLogs { get; set; } = new List<CompanyHistoryLog>();

    public virtual ICollection<UserHistoryLog> UserHistoryLogs { get; set; } = new List<UserHistoryLog>();

    public virtual ICollection<AspNetUser> Users { get; set; } = new List<AspNetUser>();
}

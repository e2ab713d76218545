/*
 * Holds one user account, with its sign-in fields (email, password hash, security stamp, phone,
 * two-factor and lockout data), profile fields, a sign-out flag with its date, and links to
 * companies, software, settings, notes, logs and roles. Single links such as AspNetUserLocation
 * and AspNetUserServerSetting are plain references that start null. Every collection starts as an
 * empty List.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;
using System.Collections.Generic;

public class AspNetUser
{
    /// <summary>
    /// Id is a string key, and the other classes here refer to it through their string UserId
    /// fields.
    /// </summary>
    public string Id { get; set; } = null!;

    public string Email { get; set; }

    public bool EmailConfirmed { get; set; }

    public string PasswordHash { get; set; }

    public string SecurityStamp { get; set; }

    public string PhoneNumber { get; set; }

    public bool PhoneNumberConfirmed { get; set; }

    public bool TwoFactorEnabled { get; set; }

    /// <summary>
    /// LockoutEndDateUtc is nullable, so null leaves no end time stored; the Utc suffix is only in
    /// the name, since this class does not set the DateTime kind.
    /// </summary>
    public DateTime? LockoutEndDateUtc { get; set; }

    public bool LockoutEnabled { get; set; }

    /// <summary>
    /// This class keeps no bounds on AccessFailedCount, and nothing in it changes the value.
    /// </summary>
    public int AccessFailedCount { get; set; }

    public string UserName { get; set; } = null!;

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public byte[] UserPhoto { get; set; }

    /// <summary>
    /// SignedOut and SignedOutDate are set separately, and nothing here keeps them in step, so a
    /// true flag may sit beside a null date.
    /// </summary>
    public bool SignedOut { get; set; }

    public DateTime? SignedOutDate { get; set; }

    /// <summary>
    /// DataSecurityStamp, like UserName, starts null through the null-forgiving initializer and has
    /// to be assigned before the record is used.
    /// </summary>
    public string DataSecurityStamp { get; set; } = null!;

    public virtual ICollection<AspNetCompaniesManager> AspNetCompaniesManagers { get; set; } = new List<AspNetCompaniesManager>();

    public virtual ICollection<AspNetCompaniesNotification> AspNetCompaniesNotifications { get; set; } = new List<AspNetCompaniesNotification>();

    public virtual ICollection<AspNetEmailListUser> AspNetEmailListUsers { get; set; } = new List<AspNetEmailListUser>();

    public virtual ICollection<AspNetError> AspNetErrors { get; set; } = new List<AspNetError>();

    public virtual ICollection<AspNetLogin> AspNetLogins { get; set; } = new List<AspNetLogin>();

    /// <summary>
    /// AspNetUserLocation and AspNetUserServerSetting are single references, matching the UserId
    /// those classes carry without an Id of their own, so a user links to at most one of each here.
    /// </summary>
    public virtual AspNetUserLocation AspNetUserLocation { get; set; }

    public virtual ICollection<AspNetNotification> AspNetNotifications { get; set; } = new List<AspNetNotification>();

    public virtual ICollection<AspNetSoftwaresNotification> AspNetSoftwaresNotifications { get; set; } = new List<AspNetSoftwaresNotification>();

    public virtual AspNetUserServerSetting AspNetUserServerSetting { get; set; }

    public virtual ICollection<AspNetUserClaim> AspNetUserClaims { get; set; } = new List<AspNetUserClaim>();

    public virtual ICollection<AspNetUserLogin> AspNetUserLogins { get; set; } = new List<AspNetUserLogin>();

    public virtual ICollection<AspNetUserNote> AspNetUserNotes { get; set; } = new List<AspNetUserNote>();

    public virtual ICollection<AspNetUserSetting> AspNetUserSettings { get; set; } = new List<AspNetUserSetting>();

    public virtual ICollection<AspNetUserSoftware> AspNetUserSoftwares { get; set; } = new List<AspNetUserSoftware>();

    public virtual ICollection<AspNetUserTest> AspNetUserTests { get; set; } = new List<AspNetUserTest>();

    public virtual ICollection<DataChangeRequest> DataChangeRequests { get; set; } = new List<DataChangeRequest>();

    public virtual ICollection<UserHistoryLog> UserHistoryLogs { get; set; } = new List<UserHistoryLog>();

    /// <summary>
    /// Companies and Roles point straight at AspNetCompany and AspNetRole rather than through a
    /// join class like AspNetUserSoftware.
    /// </summary>
    public virtual ICollection<AspNetCompany> Companies { get; set; } = new List<AspNetCompany>();

    public virtual ICollection<AspNetRole> Roles { get; set; } = new List<AspNetRole>();
}

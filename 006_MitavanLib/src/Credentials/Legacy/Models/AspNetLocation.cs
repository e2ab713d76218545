/*
 * Postal address and phone for one company site. Users are attached to it through
 * AspNetUserLocation rows, in a collection that starts empty. Every address field is a nullable
 * string, so none is required.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace Mitavan.Lib.Credentials.Legacy.Models;

public class AspNetLocation
{
    public int Id { get; set; }

    public int CompanyId { get; set; }

    public string? Name { get; set; }

    public string? Address { get; set; }

    public string? City { get; set; }

    public string? State { get; set; }

    public string? Zip { get; set; }

    public string? Country { get; set; }

    public string? Phone { get; set; }

    public virtual ICollection<AspNetUserLocation> AspNetUserLocations { get; set; } = new List<AspNetUserLocation>();

    public virtual AspNetCompany Company { get; set; } = null!;
}

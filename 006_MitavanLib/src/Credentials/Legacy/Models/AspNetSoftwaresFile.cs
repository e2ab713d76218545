/*
 * Describes one file tied to a software record through SoftwareId and the Software reference, with
 * a path, size, version, SilentArg, flags such as IsApp, IsActive and IsPrereq, and a Sort number.
 */
namespace Mitavan.Lib.Credentials.Legacy.Models;

using System;

public class AspNetSoftwaresFile
{
    public int Id { get; set; }

    public int SoftwareId { get; set; }

    public string Name { get; set; } = null!;

    public string FilePath { get; set; } = null!;

    public string Notes { get; set; }

    public string SilentArg { get; set; } = null!;

    /// <summary>
    /// FileSize is a long, so sizes past the int limit of about 2.1 billion still fit.
    /// </summary>
    public long FileSize { get; set; }

    public string Version { get; set; } = null!;

    public bool IsApp { get; set; }

    public bool IsActive { get; set; }

    public DateTime Date { get; set; }

    public bool IsFile { get; set; }

    public bool IsPrereq { get; set; }

    public int Sort { get; set; }

    public bool IsDataRelated { get; set; }

    /// <summary>
    /// Software starts null through the null-forgiving initializer until it is set.
    /// </summary>
    public virtual AspNetSoftware Software { get; set; } = null!;
}

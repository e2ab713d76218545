using BriveRio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BriveRio
{
public static class EmbeddedResourceManager
{
    private static readonly Assembly _asm = Assembly.GetExecutingAssembly();
    private static readonly Dictionary<string, byte[]> _resourceCache = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
    private const string ResourceRoot = "BriveRio.web";

    public static void PrewarmResources()
    {
        try
        {
            string rootPrefix = ResourceRoot + ".";
            foreach (var name in _asm.GetManifestResourceNames())
            {
                if (!name.StartsWith(rootPrefix, StringComparison.OrdinalIgnoreCase))
                    continue;

                using (var s = _asm.GetManifestResourceStream(name))
                {
                    if (s == null) continue;
                    using (var ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        byte[] bytes = ms.ToArray();

                        // Convert dotted name => "css/auth0..."
                        string rel = name.Substring(rootPrefix.Length);
                        int lastDot = rel.LastIndexOf('.');
                        if (lastDot > 0)            // Must have been at least two '.' originally in name
                        {
                            rel = rel.Substring(0, lastDot).Replace('.', '/') + rel.Substring(lastDot);
                        }
                        lock (_resourceCache)       // it's a write-once multiple-read simple structure.
                        {
                            if (!_resourceCache.ContainsKey(rel)) _resourceCache.Add(rel, bytes);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Log but proceed: server can still try on-demand loading.
            Logger.Log(ex);
        }
    }

    // Returns (bytes, contentType) or null when missing.
    public static Tuple<byte[], string> tryGetResource(string path)
    {
        byte[] bytes;
        if (!_resourceCache.TryGetValue(path, out bytes))
        {
            string resourceName = ResourceRoot + "." + path.Replace('/', '.');      // 'replace; will cost some time, so only do it if 'path' is not already in the cache

            using (Stream stream = _asm.GetManifestResourceStream(resourceName))
            {
                if (stream == null) return null;
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    bytes = ms.ToArray();
                }
            }

            // Cache non-sensitive UI assets (first-come-first-serve)
            _resourceCache[path] = bytes;
        }
        
        // Minimal content type mapping:
        string contentType = GetContentType(Path.GetExtension(path));

        return Tuple.Create(bytes, contentType);
    }

    private static string GetContentType(string ext)
    {
        switch (ext.ToLowerInvariant())
        {
            case ".html": case ".htm": return "text/html; charset=utf-8";
            case ".js": return "application/javascript; charset=utf-8";
            case ".css": return "text/css; charset=utf-8";
            case ".png": return "image/png";
            case ".jpeg": case ".jpg": return "image/jpeg";
            case ".gif": return "image/gif";
            case ".svg": return "image/svg+xml";
            case ".json": return "application/json; charset=utf-8";
            default: return "application/octet-stream";
        }
    }

}
}

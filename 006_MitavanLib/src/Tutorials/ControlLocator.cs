/*
 * Finds a control by name under a root control, case-insensitively, by trying three strategies in
 * order and returning the first hit. The first is a plain recursive walk of the Controls tree. The
 * second looks at tiles inside controls whose type looks like a tile control. The third reads
 * public Items collections through reflection and recurses into their items. Each enumerated
 * collection is capped at MaxC1TilesPerCollection items, and recursion through Items stops past
 * depth 6.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Mitavan.Lib.Tutorials;

internal static class ControlLocator
{
    /// <summary>
    /// Upper bound on items read from one enumerable, applied to each Items collection and to each
    /// group's Tiles separately; enumeration past it stops silently, so a match at item 5001 or
    /// later is never seen.
    /// </summary>
    private const int MaxC1TilesPerCollection = 5_000;

    /// <summary>
    /// A null or whitespace name returns null before any walking, and the root itself counts as a
    /// candidate in every strategy.
    /// </summary>
    public static Control? FindByName(Control root, string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return null;
        }

        // The plain tree walk runs first because it needs no reflection, so a control that is
        // reachable both here and through a tile or Items collection is returned by this path.
        var directMatch = FindInControlsTreeOnly(root, name);
        if (directMatch is not null)
        {
            return directMatch;
        }

        var c1Match = FindByNameInC1TileControl(root, name);
        if (c1Match is not null)
        {
            return c1Match;
        }

        return FindThroughItemsCollections(root, name);
    }

    /// <summary>
    /// Pre-order recursion: the root is compared before its children, and children are compared in
    /// Controls order, so the first match in tree order wins.
    /// </summary>
    private static Control? FindInControlsTreeOnly(Control root, string name)
    {
        if (string.Equals(root.Name, name, StringComparison.OrdinalIgnoreCase))
        {
            return root;
        }

        foreach (Control child in root.Controls)
        {
            var match = FindInControlsTreeOnly(child, name);
            if (match is not null)
            {
                return match;
            }
        }

        return null;
    }

    /// <summary>
    /// Visits every control in stack order and scans its reflected Items collections; the first
    /// control found anywhere ends the walk.
    /// </summary>
    private static Control? FindThroughItemsCollections(Control root, string name)
    {
        foreach (var node in EnumerateControlsDepthFirst(root))
        {
            var found = ScanItemsPropertiesForName(node, name, depth: 0);
            if (found is not null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// Depth starts at 0 and anything above 6 returns null, so at most seven nested levels are
    /// examined, which also ends loops where items lead back to each other. Only Control instances
    /// can be returned; plain data items are searched only for their own Items.
    /// </summary>
    private static Control? ScanItemsPropertiesForName(object? obj, string name, int depth)
    {
        if (obj is null || depth > 6)
        {
            return null;
        }

        if (obj is Control ownerControl)
        {
            if (string.Equals(ownerControl.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                return ownerControl;
            }
        }

        var properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
        foreach (var property in properties)
        {
            if (!property.CanRead)
            {
                continue;
            }

            if (!string.Equals(property.Name, "Items", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // Indexers are skipped because GetValue without index arguments would throw for them.
            if (property.GetIndexParameters().Length != 0)
            {
                continue;
            }

            if (!typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
            {
                continue;
            }

            object? itemsValue;
            // A getter that throws skips only that property instead of aborting the search.
            try
            {
                itemsValue = property.GetValue(obj);
            }
            catch
            {
                continue;
            }

            if (itemsValue is not IEnumerable enumerable)
            {
                continue;
            }

            var scanned = 0;
            foreach (var item in enumerable)
            {
                scanned++;
                if (scanned > MaxC1TilesPerCollection)
                {
                    break;
                }

                if (item is null)
                {
                    continue;
                }

                if (item is Control itemControl)
                {
                    if (string.Equals(itemControl.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return itemControl;
                    }

                    var nested = ScanItemsPropertiesForName(itemControl, name, depth + 1);
                    if (nested is not null)
                    {
                        return nested;
                    }

                    // Skips the generic recursion below, which would otherwise scan the same
                    // control item a second time.
                    continue;
                }

                var nestedInObj = ScanItemsPropertiesForName(item, name, depth + 1);
                if (nestedInObj is not null)
                {
                    return nestedInObj;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Reads the public Groups property and then each group's public Tiles property, yielding
    /// non-null tiles lazily. A missing, unreadable, indexed, throwing or non-enumerable Groups
    /// yields nothing at all; the same problem with one group's Tiles skips only that group.
    /// </summary>
    internal static IEnumerable<object> EnumerateC1Tiles(Control tileControl)
    {
        var groupsProp = tileControl.GetType().GetProperty("Groups", BindingFlags.Instance | BindingFlags.Public);
        if (groupsProp is null || !groupsProp.CanRead || groupsProp.GetIndexParameters().Length != 0)
        {
            yield break;
        }

        object? groupsObj;
        // C# forbids yield return inside a try block that has a catch clause, so the value is
        // captured into a local first and yielding happens outside the try.
        try
        {
            groupsObj = groupsProp.GetValue(tileControl);
        }
        catch
        {
            yield break;
        }

        if (groupsObj is not IEnumerable groups)
        {
            yield break;
        }

        foreach (var group in groups)
        {
            if (group is null)
            {
                continue;
            }

            var tilesProp = group.GetType().GetProperty("Tiles", BindingFlags.Instance | BindingFlags.Public);
            if (tilesProp is null || !tilesProp.CanRead || tilesProp.GetIndexParameters().Length != 0)
            {
                continue;
            }

            object? tilesObj;
            try
            {
                tilesObj = tilesProp.GetValue(group);
            }
            catch
            {
                continue;
            }

            if (tilesObj is not IEnumerable tiles)
            {
                continue;
            }

            var scanned = 0;
            foreach (var tile in tiles)
            {
                scanned++;
                if (scanned > MaxC1TilesPerCollection)
                {
                    break;
                }

                if (tile is null)
                {
                    continue;
                }

                yield return tile;
            }
        }
    }

    /// <summary>
    /// Searches only controls whose type passes IsLikelyC1TileControlType, and only tiles that are
    /// themselves Controls can match.
    /// </summary>
    private static Control? FindByNameInC1TileControl(Control root, string name)
    {
        foreach (var node in EnumerateControlsDepthFirst(root))
        {
            var type = node.GetType();
            if (!IsLikelyC1TileControlType(type))
            {
                continue;
            }

            var match = FindTileByNameInTileControlInstance(node, name);
            if (match is not null)
            {
                return match;
            }
        }

        return null;
    }

    /// <summary>
    /// Iterative traversal with an explicit stack instead of recursion, with the root yielded
    /// first. Children are pushed in Controls order and popped last-in-first-out, so for children
    /// A, B, C the order is root, C and its subtree, B, A.
    /// </summary>
    internal static IEnumerable<Control> EnumerateControlsDepthFirst(Control root)
    {
        var stack = new Stack<Control>();
        stack.Push(root);

        while (stack.Count > 0)
        {
            var current = stack.Pop();
            yield return current;

            foreach (Control child in current.Controls)
            {
                stack.Push(child);
            }
        }
    }

    /// <summary>
    /// Tiles that are not Controls are ignored, so a plain-object tile can never be returned by
    /// FindByName.
    /// </summary>
    private static Control? FindTileByNameInTileControlInstance(Control tileControl, string name)
    {
        foreach (var tile in EnumerateC1Tiles(tileControl))
        {
            if (tile is Control tileAsControl &&
                string.Equals(tileAsControl.Name, name, StringComparison.OrdinalIgnoreCase))
            {
                return tileAsControl;
            }
        }

        return null;
    }

    /// <summary>
    /// Requires the simple type name to contain TileControl, and the full name, namespace or
    /// assembly name to contain the C1.Win.Tile text; for example, a MyTileControl type in an
    /// unrelated namespace and assembly is rejected. Null names become empty strings so IndexOf can
    /// run on them.
    /// </summary>
    internal static bool IsLikelyC1TileControlType(Type type)
    {
        var fullName = type.FullName ?? string.Empty;
        var ns = type.Namespace ?? string.Empty;
        var asm = type.Assembly.GetName().Name ?? string.Empty;

        // Namespace/assembly heuristic to detect likely C1.Win.Tile control instances
        // without referencing the C1.Win.Tile assemblies.
        return type.Name.IndexOf("TileControl", StringComparison.OrdinalIgnoreCase) >= 0 &&
               (fullName.IndexOf("C1.Win.Tile", StringComparison.OrdinalIgnoreCase) >= 0 ||
                ns.IndexOf("C1.Win.Tile", StringComparison.OrdinalIgnoreCase) >= 0 ||
                asm.IndexOf("C1.Win.Tile", StringComparison.OrdinalIgnoreCase) >= 0);
    }
}

/*
 * Resolves a tutorial target key to something on a host form that a tutorial can point at: either
 * a real control or a non-control UI object such as a tile or a menu item, together with a
 * rectangle for it. Lookup runs in a fixed order: the control tree, then tiles hosted in tile
 * controls, then a walk through nested Items collections, then the form's own fields and
 * properties. The first hit wins. For a non-control hit, several bounds strategies are tried in
 * turn, and each one reports whether its rectangle is in screen coordinates. All inspection of
 * unknown types is done by reflection by property or method name, and reflection failures are
 * swallowed so that the next strategy can run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Mitavan.Lib.Tutorials
{
    /// <summary>
    /// Holds no instance state; every helper is static, so a single instance can serve any number
    /// of forms and keys.
    /// </summary>
    internal sealed class TutorialTargetResolver
    {
        /// <summary>
        /// Deepest level the Items walk reaches: depth starts at 0 for the root, and anything
        /// deeper than 8 returns null, so at most nine levels are inspected.
        /// </summary>
        private const int MaxDepth = 8;
        /// <summary>
        /// Cap on how many children of a single Items collection are examined; the 5001st child
        /// stops that collection's loop, while other collections are still walked.
        /// </summary>
        private const int MaxItems = 5000;

        /// <summary>
        /// Returns null when nothing matches or no bounds can be found. Padding is copied unchanged
        /// into the result. ClickControl is set only when the target is a real Control; for data
        /// objects it stays null, and ReferenceControl is null whenever the bounds are already in
        /// screen coordinates.
        /// </summary>
        public ResolvedTutorialTarget Resolve(Form hostForm, string targetKey, int padding)
        {
            // Null, empty or whitespace keys are rejected before any reflection runs.
            if (string.IsNullOrWhiteSpace(targetKey))
                return null;

            // 1) Normal control in the control tree.
            var control = ControlLocator.FindByName(hostForm, targetKey);
            // For a control, the bounds are its ClientRectangle, which is in the control's own
            // client coordinates with the origin at 0,0, so ReferenceControl is the control
            // itself.
            if (control != null)
            {
                return new ResolvedTutorialTarget
                {
                    Padding = padding,
                    ClickControl = control,
                    ReferenceControl = control,
                    TargetObject = control,
                    RelativeBounds = control.ClientRectangle
                };
            }

            // 2) C1 tile targets (tiles hosted inside tile controls).
            // Tiles are data objects, so they won't appear in Controls.
            var tileObject = FindC1TileObjectByName(hostForm, targetKey);

            // 3) Generic UI item traversal (native ToolStripItems / legacy trees).
            if (tileObject == null)
            {
                // Runs only when no tile matched, so a tile whose name equals an Items entry or a
                // form member takes precedence over them.
                tileObject = FindObjectByNameInItems(hostForm, targetKey);
            }

            // 3.5) Designer fields/properties of the form.
            if (tileObject == null)
            {
                tileObject = FindObjectByNameInFormMembers(hostForm, targetKey);
            }

            // Every lookup stage failed, so no bounds are attempted.
            if (tileObject == null)
                return null;

            // The found object is itself a Control.
            if (tileObject is Control asControl)
            {
                // Items walks and form members can return a Control that the control-tree lookup
                // missed; it gets the same shape as a control-tree hit.
                return new ResolvedTutorialTarget
                {
                    Padding = padding,
                    ClickControl = asControl,
                    ReferenceControl = asControl,
                    TargetObject = asControl,
                    RelativeBounds = asControl.ClientRectangle
                };
            }

            // C1 tiles: bounds are resolved through the owning tile control.
            if (TryGetBoundsFromC1Tile(hostForm, tileObject, out var tileBounds, out var tileBoundsAreScreen, out var tileReferenceControl))
            {
                // TryGetBoundsFromC1Tile leaves its screen flag false on every path, so in
                // practice the tile control becomes the reference and the bounds stay relative to
                // it.
                return new ResolvedTutorialTarget
                {
                    Padding = padding,
                    ClickControl = null,
                    ReferenceControl = tileBoundsAreScreen ? null : tileReferenceControl,
                    TargetObject = tileObject,
                    RelativeBounds = tileBounds
                };
            }

            // Generic property-based bounds, used when the object is not a tile or the tile path
            // found nothing.
            if (TryGetRelativeBounds(tileObject, out var bounds, out var boundsAreScreen))
            {
                // The reference control is only looked up for relative bounds; screen bounds need
                // no anchor.
                var referenceControl = boundsAreScreen ? null : TryGetReferenceControl(tileObject);

                return new ResolvedTutorialTarget
                {
                    Padding = padding,
                    ClickControl = null,
                    ReferenceControl = referenceControl,
                    TargetObject = tileObject,
                    RelativeBounds = bounds
                };
            }

            // Owner methods are tried before linked-object bounds because of the short-circuit;
            // the second call reuses the same out variables and overwrites them.
            if (TryGetBoundsFromOwnerMethods(tileObject, out var ownerBounds, out var ownerBoundsAreScreen)
                || TryGetBoundsFromLinkedObjects(tileObject, out ownerBounds, out ownerBoundsAreScreen))
            {
                // When the linked-object path used a Control owner, it reports screen bounds, so
                // no reference control is attached here.
                var referenceControl = ownerBoundsAreScreen ? null : TryGetReferenceControl(tileObject);

                return new ResolvedTutorialTarget
                {
                    Padding = padding,
                    ClickControl = null,
                    ReferenceControl = referenceControl,
                    TargetObject = tileObject,
                    RelativeBounds = ownerBounds
                };
            }

            // An object was found but no strategy could produce a positive-size rectangle for it.
            return null;
        }

        /// <summary>
        /// Reports as text which lookup stage found the key, and what the found object looks like.
        /// It runs the same stages in the same order as Resolve, but the bounds it reports come
        /// only from TryGetRelativeBounds, not from the tile or owner-method paths, so they can
        /// differ from what Resolve would use.
        /// </summary>
        public string GetResolveDebugInfo(Form hostForm, string targetKey)
        {
            if (string.IsNullOrWhiteSpace(targetKey))
                return "Debug: targetKey was empty.";

            // FullName can be null for some types, so the short name is used as a fallback.
            var hostType = hostForm.GetType().FullName ?? hostForm.GetType().Name;
            bool controlHit = ControlLocator.FindByName(hostForm, targetKey) != null;

            // Tells apart "no member with that name" and "member exists but is null". The check
            // uses an exact, case-insensitive name only, without the "c" prefix rule.
            bool hasDesignerMemberValue = HasNonNullDesignerMember(hostForm, targetKey, out var memberType);

            object found = null;
            string foundBy = null;

            // The foundBy labels mirror the stage order in Resolve: ControlTree, C1TileGroups,
            // Items, FormMembers.
            var control = ControlLocator.FindByName(hostForm, targetKey);
            if (control != null)
            {
                found = control;
                foundBy = "ControlTree";
            }
            else
            {
                found = FindC1TileObjectByName(hostForm, targetKey);
                if (found != null) foundBy = "C1TileGroups";

                if (found == null)
                {
                    found = FindObjectByNameInItems(hostForm, targetKey);
                    if (found != null) foundBy = "Items";
                }

                if (found == null)
                {
                    found = FindObjectByNameInFormMembers(hostForm, targetKey);
                    if (found != null) foundBy = "FormMembers";
                }
            }

            // On a miss, the message carries only the host type and the pre-checks, so a
            // maintainer can see whether the name exists as a designer member at all.
            if (found == null)
            {
                return $"Debug: host={hostType}; controlHit={controlHit}; designerMemberNonNull={hasDesignerMemberValue}; memberType={memberType ?? "(n/a)"}";
            }

            // Return values are ignored; on failure, bounds stay Rectangle.Empty and the screen
            // flag false, and the found name stays null, which prints as an empty string.
            TryGetRelativeBounds(found, out var bounds, out var boundsAreScreen);
            TryGetName(found, out var foundName);

            string rectDump = DumpRectProperties(found);
            string links = DumpCommonLinks(found);

            return $"Debug: host={hostType}; foundBy={foundBy}; foundType={found.GetType().FullName}; foundName='{foundName ?? ""}'; boundsRect='{bounds}'; screen={boundsAreScreen}; rectProps={rectDump}; links={links};";
        }

        /// <summary>
        /// Fields are checked before properties, public and non-public alike; the first member with
        /// a matching name and a non-null value wins, and memberType holds that value's runtime
        /// type name.
        /// </summary>
        private static bool HasNonNullDesignerMember(Form hostForm, string targetKey, out string memberType)
        {
            memberType = null;

            var type = hostForm.GetType();

            // Reading a field can throw for some members; such a member is skipped rather than
            // aborting the check.
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!string.Equals(field.Name, targetKey, StringComparison.OrdinalIgnoreCase))
                    continue;

                try
                {
                    var value = field.GetValue(hostForm);
                    if (value != null)
                    {
                        memberType = value.GetType().FullName;
                        return true;
                    }
                }
                catch
                {
                    // continue
                }
            }

            foreach (var prop in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!string.Equals(prop.Name, targetKey, StringComparison.OrdinalIgnoreCase))
                    continue;

                // Write-only and indexer properties cannot be read with a plain GetValue, so they
                // are skipped.
                if (!prop.CanRead) continue;
                if (prop.GetIndexParameters().Length != 0) continue;

                try
                {
                    var value = prop.GetValue(hostForm);
                    if (value != null)
                    {
                        memberType = value.GetType().FullName;
                        return true;
                    }
                }
                catch
                {
                    // continue
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the form's controls depth-first and returns the first tile, in each tile control's
        /// enumeration order, that matches the key by name or by one of the text and identifier
        /// properties.
        /// </summary>
        private static object FindC1TileObjectByName(Form hostForm, string name)
        {
            // Find any hosted C1 tile control and enumerate its tiles.
            foreach (var ctl in ControlLocator.EnumerateControlsDepthFirst(hostForm))
            {
                // Only controls whose type looks like a tile control are asked for tiles; all
                // other controls are passed over.
                var t = ctl.GetType();
                if (!ControlLocator.IsLikelyC1TileControlType(t))
                    continue;

                foreach (var tile in ControlLocator.EnumerateC1Tiles(ctl))
                {
                    if (MatchesTileTargetKey(tile, name))
                        return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// The visited set compares by reference, so objects that override Equals are still tracked
        /// one by one, and an object reachable along two paths is inspected only once during the
        /// whole search.
        /// </summary>
        private static object FindObjectByNameInItems(object root, string name)
        {
            // Prevent cycles + repeated visits of the same object.
            var visited = new HashSet<object>(ReferenceEqualityComparer.Instance);
            return FindObjectByNameInItemsInternal(root, name, visited, depth: 0);
        }

        /// <summary>
        /// Unlike the Items walk, this reads non-public members too, which is where
        /// designer-generated fields usually live.
        /// </summary>
        private static object FindObjectByNameInFormMembers(Form hostForm, string name)
        {
            // Designer-generated fields/properties are not part of the control tree unless added to hostForm.Controls.
            // So we explicitly resolve them here.
            var ftype = hostForm.GetType();

            // For each field, a name match on the field itself is tried first, then a match on its
            // value's Name property. The first field that matches either way is returned before
            // any property is looked at.
            foreach (var field in ftype.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // 1) Field name match
                if (NamesMatch(field.Name, name))
                {
                    try
                    {
                        var val = field.GetValue(hostForm);
                        if (val != null) return val;
                    }
                    catch { }
                }

                // 2) Field value object's Name match (designer commonly assigns after construction)
                object fieldValue;
                // The value is read again here because the name-match branch above may have read a
                // null, or may not have run at all.
                try
                {
                    fieldValue = field.GetValue(hostForm);
                }
                catch
                {
                    continue;
                }

                if (fieldValue == null)
                    continue;

                if (TryGetName(fieldValue, out var actualName) && NamesMatch(actualName, name))
                    return fieldValue;
            }

            // Properties follow the same two-step rule. The name-match read is attempted even for
            // write-only or indexed properties; any exception there is swallowed and the loop
            // falls through to the checks below.
            foreach (var prop in ftype.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // 1) Property name match
                if (NamesMatch(prop.Name, name))
                {
                    try
                    {
                        var val = prop.GetValue(hostForm);
                        if (val != null) return val;
                    }
                    catch { }
                }

                // The second step needs a plain readable value, so write-only and indexer
                // properties stop here.
                if (!prop.CanRead)
                    continue;

                if (prop.GetIndexParameters().Length != 0)
                    continue;

                object propValue;
                try
                {
                    propValue = prop.GetValue(hostForm);
                }
                catch
                {
                    continue;
                }

                if (propValue == null)
                    continue;

                if (TryGetName(propValue, out var actualName) && NamesMatch(actualName, name))
                    return propValue;
            }

            return null;
        }

        /// <summary>
        /// Depth-first search. Each node is checked by name, then its child controls are walked if
        /// it is a Control, then every public property named Items that yields an IEnumerable. The
        /// first match along that order is returned.
        /// </summary>
        private static object FindObjectByNameInItemsInternal(
            object obj,
            string name,
            HashSet<object> visited,
            int depth)
        {
            // Null children and anything below MaxDepth end this branch without a match.
            if (obj == null || depth > MaxDepth)
                return null;

            // Add returns false for an object already seen, which breaks cycles such as a child
            // whose Items points back to its parent.
            if (!visited.Add(obj))
                return null;

            // Name match
            if (TryGetName(obj, out var actualName) && NamesMatch(actualName, name))
                return obj;

            // If this object is also a Control, traverse its child Controls tree directly.
            // This covers ribbon tabs/groups/host controls where Items might not include the target.
            if (obj is Control asControl)
            {
                // Children are searched at depth + 1, so a deep control tree also uses up the
                // depth budget.
                foreach (Control childCtl in asControl.Controls)
                {
                    var ctlMatch = FindObjectByNameInItemsInternal(childCtl, name, visited, depth + 1);
                    if (ctlMatch != null)
                        return ctlMatch;
                }
            }

            // Only public properties are considered here, unlike the form-member search.
            var type = obj.GetType();
            var itemsProps = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);

            foreach (var prop in itemsProps)
            {
                if (!prop.CanRead)
                    continue;

                // The match is case-insensitive, so a property spelled "items" is also walked.
                if (!string.Equals(prop.Name, "Items", StringComparison.OrdinalIgnoreCase))
                    continue;

                if (prop.GetIndexParameters().Length != 0)
                    continue;

                object itemsObj;
                try
                {
                    itemsObj = prop.GetValue(obj);
                }
                catch
                {
                    continue;
                }

                if (itemsObj is not IEnumerable itemsEnum)
                    continue;

                // The counter includes null entries, so nulls count toward MaxItems even though
                // they are skipped.
                int count = 0;
                foreach (var child in itemsEnum)
                {
                    count++;
                    if (count > MaxItems)
                        break;

                    if (child == null)
                        continue;

                    var match = FindObjectByNameInItemsInternal(child, name, visited, depth + 1);
                    if (match != null)
                        return match;
                }
            }

            return null;
        }

        /// <summary>
        /// Case-insensitive comparison that also allows one leading "c" on either side. For
        /// example, actual "cSave" matches requested "Save", and actual "Save" matches requested
        /// "cSave"; "ccSave" does not match "Save", since only one character is dropped.
        /// </summary>
        private static bool NamesMatch(string actualName, string requestedName)
        {
            // Blank names never match, so objects with an empty Name cannot be hit by accident.
            if (string.IsNullOrWhiteSpace(actualName) || string.IsNullOrWhiteSpace(requestedName))
                return false;

            if (string.Equals(actualName, requestedName, StringComparison.OrdinalIgnoreCase))
                return true;

            // Allow "c" prefix (forms/control naming convention in this codebase)
            if (actualName.StartsWith("c", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(actualName.Substring(1), requestedName, StringComparison.OrdinalIgnoreCase))
                return true;

            // Mirror of the rule above for the case where the requested key carries the prefix.
            if (requestedName.StartsWith("c", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(requestedName.Substring(1), actualName, StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Finds the tile control that owns the tile, then gets the tile's rectangle in that
        /// control's coordinates. Three ways are tried in turn: computing it from layout
        /// properties, calling well-known method names, and calling any public method whose name
        /// mentions Tile plus Rect or Bound. isScreen is never set to true here.
        /// </summary>
        private static bool TryGetBoundsFromC1Tile(
            Form hostForm,
            object tile,
            out Rectangle bounds,
            out bool isScreen,
            out Control referenceControl)
        {
            bounds = Rectangle.Empty;
            isScreen = false;
            referenceControl = null;

            // The tile's own links are cheaper to check; a scan of the whole form for the tile by
            // reference is the fallback.
            if (!TryGetLinkedTileControl(tile, out var tileControl))
            {
                if (!TryFindOwningTileControl(hostForm, tile, out tileControl))
                {
                    return false;
                }
            }

            // Set before any bounds are found, so on a false return the out value may still name
            // the owning control; Resolve ignores it in that case.
            referenceControl = tileControl;

            // Layout computation runs first; the method-based lookups below only run when the tile
            // lacks the needed X, Y, Group or size data.
            if (TryComputeC1TileBoundsFromLayout(tile, tileControl, out bounds))
            {
                return true;
            }

            // C1 tile lookup public API.
            var getTileRectMethodNames = new[]
            {
                "GetTileRectangle",
                "GetTileRect",
                "GetTileBounds",
            };

            // A candidate is used only if it takes exactly one parameter that accepts the tile and
            // returns a positive-size Rectangle or RectangleF. Any other return value or an
            // exception moves on to the next name.
            foreach (var methodName in getTileRectMethodNames)
            {
                var method = tileControl.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
                if (method == null)
                    continue;

                var ps = method.GetParameters();
                if (ps.Length != 1)
                    continue;

                if (!ps[0].ParameterType.IsInstanceOfType(tile))
                    continue;

                try
                {
                    var value = method.Invoke(tileControl, new object[] { tile });

                    switch (value)
                    {
                        case Rectangle rect when rect.Width > 0 && rect.Height > 0:
                            bounds = rect;
                            return true;
                        case RectangleF rectF when rectF.Width > 0 && rectF.Height > 0:
                            bounds = Rectangle.Round(rectF);
                            return true;
                    }
                }
                catch
                {
                    // continue to other candidate methods
                }
            }

            // Broad fallback: any public instance method with "Tile" and either "Rect" or "Bound"
            // in its name, such as one named GetTileBoundsEx, is tried in reflection order.
            var tileControlType = tileControl.GetType();
            foreach (var method in tileControlType.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (method.Name.IndexOf("Tile", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                if (method.Name.IndexOf("Rect", StringComparison.OrdinalIgnoreCase) < 0
                    && method.Name.IndexOf("Bound", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                var ps = method.GetParameters();
                if (ps.Length != 1)
                    continue;

                if (!ps[0].ParameterType.IsInstanceOfType(tile))
                    continue;

                // The return type is checked before invoking, so methods returning other types are
                // never called in this pass.
                if (method.ReturnType != typeof(Rectangle)
                    && method.ReturnType != typeof(RectangleF))
                    continue;

                try
                {
                    var value = method.Invoke(tileControl, new object[] { tile });
                    switch (value)
                    {
                        case Rectangle rect when rect.Width > 0 && rect.Height > 0:
                            bounds = rect;
                            return true;
                        case RectangleF rectF when rectF.Width > 0 && rectF.Height > 0:
                            bounds = Rectangle.Round(rectF);
                            return true;
                    }
                }
                catch
                {
                    // best effort
                }
            }

            return false;
        }

        /// <summary>
        /// Absolute position is the group's X/Y plus the tile's X/Y, plus the control's
        /// ScrollOffset along the scroll axis. For example, group X 20 plus tile X 50 gives 70;
        /// with vertical orientation and ScrollOffset -30, a Y of 10 + 40 becomes 20.
        /// </summary>
        private static bool TryComputeC1TileBoundsFromLayout(
            object tile,
            Control tileControl,
            out Rectangle bounds)
        {
            bounds = Rectangle.Empty;

            // Tile coordinates are taken as offsets inside their group, so without a Group object
            // there is no origin to add them to.
            var groupObj = TryGetLinkedObject(tile, "Group");
            if (groupObj == null)
                return false;

            if (!TryGetIntLikeProperty(tile, "X", out var tileX)
                || !TryGetIntLikeProperty(tile, "Y", out var tileY)
                || !TryGetIntLikeProperty(groupObj, "X", out var groupX)
                || !TryGetIntLikeProperty(groupObj, "Y", out var groupY))
            {
                return false;
            }

            // Size comes from the tile's own Width/Height or from cell metrics; see
            // GetTileDimension.
            int tileWidth = GetTileDimension(tile, tileControl, isWidth: true);
            int tileHeight = GetTileDimension(tile, tileControl, isWidth: false);

            if (tileWidth <= 0 || tileHeight <= 0)
                return false;

            int absoluteX = groupX + tileX;
            int absoluteY = groupY + tileY;

            // The offset is added as read, with no sign change, so a negative offset moves the
            // rectangle toward the origin.
            if (TryGetIntLikeProperty(tileControl, "ScrollOffset", out var scrollOffset))
            {
                bool isVertical = IsVerticalOrientation(tileControl);
                if (isVertical)
                    absoluteY += scrollOffset;
                else
                    absoluteX += scrollOffset;
            }

            // The final check is redundant with the size check above but keeps the contract
            // explicit: true only for a positive-size rectangle.
            bounds = new Rectangle(absoluteX, absoluteY, tileWidth, tileHeight);
            return bounds.Width > 0 && bounds.Height > 0;
        }

        /// <summary>
        /// Returns the tile's explicit Width or Height when positive. Otherwise it uses the
        /// control's cell size times the tile's span, plus spacing between cells, and returns 0
        /// when the control has no usable cell size.
        /// </summary>
        private static int GetTileDimension(object tile, Control tileControl, bool isWidth)
        {
            var explicitName = isWidth ? "Width" : "Height";
            if (TryGetIntLikeProperty(tile, explicitName, out var explicitSize) && explicitSize > 0)
                return explicitSize;

            var tileSizeName = isWidth ? "CellWidth" : "CellHeight";
            var tilesSizeName = isWidth ? "HorizontalSize" : "VerticalSize";

            if (!TryGetIntLikeProperty(tileControl, tileSizeName, out var tileSize) || tileSize <= 0)
                return 0;

            // A missing or non-positive span counts as one cell.
            if (!TryGetIntLikeProperty(tile, tilesSizeName, out var tileCellCount) || tileCellCount <= 0)
                tileCellCount = 1;

            var spacing = 0;
            if (TryGetIntLikeProperty(tileControl, "CellSpacing", out var configuredSpacing))
                spacing = configuredSpacing;

            // Example: CellWidth 100, HorizontalSize 2, CellSpacing 10 gives 2*100 + 1*10 = 210.
            // With one cell the spacing term is 0, and a negative spacing is clamped to 0.
            return tileCellCount * tileSize + Math.Max(0, tileCellCount - 1) * Math.Max(0, spacing);
        }

        /// <summary>
        /// Defaults to vertical whenever Orientation is missing, unreadable, throws or is null.
        /// Otherwise it is vertical only if the value's text contains "Vertical".
        /// </summary>
        private static bool IsVerticalOrientation(Control tileControl)
        {
            var prop = tileControl.GetType().GetProperty("Orientation", BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanRead || prop.GetIndexParameters().Length != 0)
                return true;

            try
            {
                var value = prop.GetValue(tileControl);
                // A null value makes the pattern fail to be an int and yields true. "Horizontal"
                // gives IndexOf -1, so the result is false and the scroll offset goes to X.
                return value?.ToString()?.IndexOf("Vertical", StringComparison.OrdinalIgnoreCase) is not int i || i >= 0;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Returns null both when the property is absent and when it holds null or throws, so
        /// callers cannot tell those cases apart.
        /// </summary>
        private static object TryGetLinkedObject(object obj, string propertyName)
        {
            var prop = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanRead || prop.GetIndexParameters().Length != 0)
                return null;

            try
            {
                return prop.GetValue(obj);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a public, non-indexed property as an int. int and short are taken directly, and
        /// long only when it fits. Any other value goes through int.TryParse of its ToString text,
        /// so a string "3" works, while 5000000000 as a long fails both ways and returns false.
        /// </summary>
        private static bool TryGetIntLikeProperty(object obj, string propertyName, out int value)
        {
            value = 0;

            var prop = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanRead || prop.GetIndexParameters().Length != 0)
                return false;

            try
            {
                var raw = prop.GetValue(obj);
                if (raw == null)
                    return false;

                switch (raw)
                {
                    case int intValue:
                        value = intValue;
                        return true;
                    case short shortValue:
                        value = shortValue;
                        return true;
                    case long longValue when longValue <= int.MaxValue && longValue >= int.MinValue:
                        value = (int)longValue;
                        return true;
                }

                // TryParse uses the current culture's number format on the value's text; an enum
                // or any non-numeric text returns false.
                return int.TryParse(raw.ToString(), out value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks one hop out from the tile: each linked object (Parent, Group and so on) counts if
        /// it is a tile control itself, or if its TileControl, Control, Owner or ParentControl
        /// property holds one. For example, a tile whose Group exposes Owner as the tile control is
        /// resolved through that property.
        /// </summary>
        private static bool TryGetLinkedTileControl(object tile, out Control tileControl)
        {
            tileControl = null;

            foreach (var linkedObj in EnumerateLinkedObjects(tile))
            {
                if (linkedObj == null)
                    continue;

                if (linkedObj is Control ctl
                    && ControlLocator.IsLikelyC1TileControlType(ctl.GetType()))
                {
                    tileControl = ctl;
                    return true;
                }

                // This list is checked for every linked object in turn, so an earlier link that
                // reaches a tile control wins over a later one.
                foreach (var name in new[] { "TileControl", "Control", "Owner", "ParentControl" })
                {
                    var prop = linkedObj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    if (prop == null || !prop.CanRead || prop.GetIndexParameters().Length != 0)
                        continue;

                    try
                    {
                        var value = prop.GetValue(linkedObj);
                        if (value is Control c
                            && ControlLocator.IsLikelyC1TileControlType(c.GetType()))
                        {
                            tileControl = c;
                            return true;
                        }
                    }
                    catch
                    {
                        // best effort
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Brute-force fallback that asks every tile control on the form for its tiles and compares
        /// by reference, so an equal but distinct tile object does not count.
        /// </summary>
        private static bool TryFindOwningTileControl(
            Form hostForm,
            object tile,
            out Control tileControl)
        {
            tileControl = null;

            foreach (var ctl in ControlLocator.EnumerateControlsDepthFirst(hostForm))
            {
                if (!ControlLocator.IsLikelyC1TileControlType(ctl.GetType()))
                    continue;

                foreach (var hostedTile in ControlLocator.EnumerateC1Tiles(ctl))
                {
                    if (!ReferenceEquals(hostedTile, tile))
                        continue;

                    tileControl = ctl;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A tile matches on its Name first, then on the first of these text or identifier
        /// properties whose value passes NamesMatch, so the "c" prefix rule applies to tile
        /// captions too.
        /// </summary>
        private static bool MatchesTileTargetKey(object tile, string requestedKey)
        {
            if (TryGetName(tile, out var tileName) && NamesMatch(tileName, requestedKey))
                return true;

            // Fallback: match on text and identifier-like properties of the tile.
            foreach (var textPropertyName in new[] { "Text", "Text1", "Text2", "Tag", "Id", "ID", "Code", "Key", "Value" })
            {
                if (TryGetStringLikePropertyValue(tile, textPropertyName, out var textValue)
                    && NamesMatch(textValue, requestedKey))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Non-string values are turned into text, so a Tag holding 42 is compared as "42"; blank
        /// text counts as no value.
        /// </summary>
        private static bool TryGetStringLikePropertyValue(object obj, string propertyName, out string value)
        {
            value = null;

            var prop = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanRead || prop.GetIndexParameters().Length != 0)
                return false;

            try
            {
                var raw = prop.GetValue(obj);
                if (raw == null)
                    return false;

                value = raw as string ?? raw.ToString();
                return !string.IsNullOrWhiteSpace(value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only string-typed values count: a Name of any other type gives null and a false return.
        /// </summary>
        private static bool TryGetName(object obj, out string name)
        {
            name = null;

            var prop = obj.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanRead)
                return false;

            try
            {
                name = prop.GetValue(obj) as string;
                return name != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first Control found among the usual container properties, in list order.
        /// Failing those, it returns the first Control-typed public property in reflection order,
        /// which may be any control the object happens to expose.
        /// </summary>
        private static Control TryGetReferenceControl(object obj)
        {
            // Common containers first
            foreach (var prop in new[] { "Parent", "Owner", "ContainerControl", "Ribbon", "ParentControl" })
            {
                var p = obj.GetType().GetProperty(prop, BindingFlags.Public | BindingFlags.Instance);
                if (p == null || !p.CanRead)
                    continue;

                try
                {
                    var value = p.GetValue(obj);
                    if (value is Control c)
                        return c;
                }
                catch { }
            }

            // Generic fallback: scan for any Control-valued property
            var props = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // Properties are filtered by declared type before reading, so object-typed properties
            // that might hold a Control are not tried here.
            foreach (var p in props)
            {
                if (!p.CanRead)
                    continue;

                if (!typeof(Control).IsAssignableFrom(p.PropertyType))
                    continue;

                try
                {
                    var value = p.GetValue(obj);
                    if (value is Control c)
                        return c;
                }
                catch { }
            }

            return null;
        }

        /// <summary>
        /// Tries, in order: Bounds, which is treated as relative, then Location with Size, then
        /// ScreenBounds, then ScreenRectangle, then any Rectangle or RectangleF property with
        /// "Screen" in its name. Only positive-size rectangles are accepted, and only the
        /// screen-named sources set boundsAreScreen.
        /// </summary>
        private static bool TryGetRelativeBounds(object obj, out Rectangle relativeBounds, out bool boundsAreScreen)
        {
            relativeBounds = Rectangle.Empty;
            boundsAreScreen = false;

            // Prefer "Bounds" if present - used by many UI frameworks; treat as relative unless proven absolute
            var boundsProp = obj.GetType().GetProperty("Bounds", BindingFlags.Public | BindingFlags.Instance);
            // A Bounds property of any other type, such as one holding a custom struct, is skipped
            // even if it has a usable value.
            if (boundsProp != null && boundsProp.CanRead && (boundsProp.PropertyType == typeof(Rectangle) || boundsProp.PropertyType == typeof(RectangleF)))
            {
                if (TryGetRectLikeValue(boundsProp, obj, out var rect) && rect.Width > 0 && rect.Height > 0)
                {
                    relativeBounds = rect;
                    return true;
                }
            }

            // Alternative: X/Y + Width/Height from Point/Size
            var locationProp = obj.GetType().GetProperty("Location", BindingFlags.Public | BindingFlags.Instance);
            var sizeProp = obj.GetType().GetProperty("Size", BindingFlags.Public | BindingFlags.Instance);
            if (locationProp != null && sizeProp != null
                && locationProp.CanRead && sizeProp.CanRead
                && locationProp.PropertyType == typeof(Point)
                && sizeProp.PropertyType == typeof(Size))
            {
                // Both values are read outside a try block, unlike every other read in this class.
                var loc = (Point)locationProp.GetValue(obj);
                var size = (Size)sizeProp.GetValue(obj);
                if (size.Width > 0 && size.Height > 0)
                {
                    relativeBounds = new Rectangle(loc, size);
                    return true;
                }
            }

            // "Screen" bounds as absolute (best effort; renderer should use absolute positioning in that case)
            if (TryGetRectangleProperty(obj, "ScreenBounds", out relativeBounds))
            {
                // The renderer is expected to place these absolutely, which is why Resolve drops
                // the reference control for them.
                boundsAreScreen = true;
                return true;
            }
            if (TryGetRectangleProperty(obj, "ScreenRectangle", out relativeBounds))
            {
                boundsAreScreen = true;
                return true;
            }

            // Generic property scan for Rectangle / RectangleF
            var allProps = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // A property without "Screen" in its name is never used in this last pass, so a
            // generic Rectangle property such as DisplayRect is not picked up.
            foreach (var prop in allProps)
            {
                if (!prop.CanRead || (prop.PropertyType != typeof(Rectangle) && prop.PropertyType != typeof(RectangleF)))
                    continue;

                if (prop.Name == null)
                    continue;

                if (prop.Name.IndexOf("Screen", StringComparison.OrdinalIgnoreCase) < 0)
                    continue;

                if (TryGetRectLikeValue(prop, obj, out var rect) && rect.Width > 0 && rect.Height > 0)
                {
                    relativeBounds = rect;
                    boundsAreScreen = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Succeeds only for a readable Rectangle or RectangleF property with a positive-size
        /// value.
        /// </summary>
        private static bool TryGetRectangleProperty(object obj, string propertyName, out Rectangle rect)
        {
            rect = Rectangle.Empty;

            var prop = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (prop == null || !prop.CanRead || (prop.PropertyType != typeof(Rectangle) && prop.PropertyType != typeof(RectangleF)))
                return false;

            if (!TryGetRectLikeValue(prop, obj, out var value))
                return false;

            if (value.Width <= 0 || value.Height <= 0)
                return false;

            rect = value;
            return true;
        }

        /// <summary>
        /// Converts a RectangleF by rounding each of X, Y, Width and Height on its own with
        /// Math.Round, whose default rounds halves to even: 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        private static bool TryGetRectLikeValue(PropertyInfo prop, object obj, out Rectangle rect)
        {
            rect = Rectangle.Empty;

            try
            {
                var value = prop.GetValue(obj);
                switch (value)
                {
                    case Rectangle r:
                        rect = r;
                        return true;
                    case RectangleF rf:
                        rect = new Rectangle(
                            (int)Math.Round(rf.X),
                            (int)Math.Round(rf.Y),
                            (int)Math.Round(rf.Width),
                            (int)Math.Round(rf.Height));
                        return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Asks each linked owner for the item's rectangle through any public method named with
        /// Bound or Rect that takes the item and returns a Rectangle or RectangleF. The rectangle
        /// counts as screen coordinates only when the method name contains "Screen".
        /// </summary>
        private static bool TryGetBoundsFromOwnerMethods(object item, out Rectangle bounds, out bool isScreen)
        {
            bounds = Rectangle.Empty;
            isScreen = false;

            // C1 tile items are skipped on C1 owners; their bounds are resolved by the tile-specific path.
            foreach (var linkedObj in EnumerateLinkedObjects(item))
            {
                if (linkedObj == null)
                    continue;

                // Tile items are left to the tile path when their owner comes from a C1 assembly;
                // non-C1 owners of the same item are still asked.
                if (IsC1Assembly(linkedObj) && IsLikelyC1TileItem(item))
                {
                    continue;
                }

                var methods = linkedObj.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance);

                foreach (var method in methods)
                {
                    if (method.Name.IndexOf("Bound", StringComparison.OrdinalIgnoreCase) < 0
                        && method.Name.IndexOf("Rect", StringComparison.OrdinalIgnoreCase) < 0)
                        continue;

                    var ps = method.GetParameters();
                    if (ps.Length != 1)
                        continue;

                    var pType = ps[0].ParameterType;
                    if (!pType.IsInstanceOfType(item))
                        continue;

                    if (method.ReturnType != typeof(Rectangle) && method.ReturnType != typeof(RectangleF))
                        continue;

                    try
                    {
                        var result = method.Invoke(linkedObj, new object[] { item });
                        switch (result)
                        {
                            case Rectangle r when r.Width > 0 && r.Height > 0:
                                bounds = r;
                                // Example: a method named GetItemScreenRect yields screen bounds,
                                // while GetItemRect yields bounds relative to the owner.
                                isScreen = method.Name.IndexOf("Screen", StringComparison.OrdinalIgnoreCase) >= 0;
                                return true;
                            case RectangleF rf when rf.Width > 0 && rf.Height > 0:
                                bounds = Rectangle.Round(rf);
                                isScreen = method.Name.IndexOf("Screen", StringComparison.OrdinalIgnoreCase) >= 0;
                                return true;
                        }
                    }
                    catch { }
                }
            }

            return false;
        }

        /// <summary>
        /// Matches on the assembly's simple name, so any assembly named like C1.something counts.
        /// </summary>
        private static bool IsC1Assembly(object obj)
        {
            var asm = obj.GetType().Assembly?.GetName().Name;
            if (string.IsNullOrEmpty(asm))
                return false;

            return asm.StartsWith("C1.", StringComparison.OrdinalIgnoreCase) ||
                   asm.StartsWith("C1.Win", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks the type's full name, namespace and assembly name for "C1.Win.Tile",
        /// case-insensitively.
        /// </summary>
        private static bool IsLikelyC1TileItem(object obj)
        {
            var t = obj.GetType();
            var fullName = t.FullName ?? string.Empty;
            var ns = t.Namespace ?? string.Empty;
            var asm = t.Assembly.GetName().Name ?? string.Empty;

            return fullName.IndexOf("C1.Win.Tile", StringComparison.OrdinalIgnoreCase) >= 0
                   || ns.IndexOf("C1.Win.Tile", StringComparison.OrdinalIgnoreCase) >= 0
                   || asm.IndexOf("C1.Win.Tile", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        // Fallback: sometimes the item stores its owner under a linked object.
        private static bool TryGetBoundsFromLinkedObjects(object item, out Rectangle bounds, out bool isScreen)
        {
            bounds = Rectangle.Empty;
            isScreen = false;

            // The first linked object with positive bounds wins. If it is a Control, its whole
            // client area in screen coordinates is used instead of its relative bounds, so the
            // highlight covers the owner rather than the item.
            foreach (var linkedObj in EnumerateLinkedObjects(item))
            {
                if (linkedObj == null)
                    continue;

                if (TryGetRelativeBounds(linkedObj, out var rel, out var relIsScreen))
                {
                    if (rel.Width > 0 && rel.Height > 0)
                    {
                        if (linkedObj is Control linkedControl)
                        {
                            bounds = linkedControl.RectangleToScreen(linkedControl.ClientRectangle);
                            isScreen = true;
                            return true;
                        }

                        bounds = rel;
                        isScreen = relIsScreen;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Lazy iterator over the item's link properties, in this fixed order. Nulls and throwing
        /// getters are skipped, and the same object can be yielded twice when, for example, Parent
        /// and Owner refer to it.
        /// </summary>
        private static IEnumerable<object> EnumerateLinkedObjects(object obj)
        {
            var linkNames = new[] { "Parent", "Group", "Tab", "Ribbon", "Owner", "ContainerControl", "ParentControl" };

            foreach (var name in linkNames)
            {
                var prop = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (prop == null || !prop.CanRead)
                    continue;

                if (prop.GetIndexParameters().Length != 0)
                    continue;

                object value = null;
                try
                {
                    value = prop.GetValue(obj);
                }
                catch
                {
                    continue;
                }

                // Because of yield return, each property is read only when the caller asks for the
                // next element, so a caller that stops early never reads the later links.
                if (value != null)
                    yield return value;
            }
        }

        /// <summary>
        /// Lists up to eight rectangle-typed property values as Name=value joined by "|". A getter
        /// that throws shows as &lt;err&gt;, and "(none)" means the type has no such property.
        /// </summary>
        private static string DumpRectProperties(object obj)
        {
            try
            {
                var names = new List<string>();

                var props = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (var p in props)
                {
                    if (!p.CanRead) continue;
                    if (p.GetIndexParameters().Length != 0) continue;
                    if (p.PropertyType != typeof(Rectangle) && p.PropertyType != typeof(RectangleF)) continue;

                    try
                    {
                        var v = p.GetValue(obj);
                        names.Add($"{p.Name}={v}");
                    }
                    catch
                    {
                        names.Add($"{p.Name}=<err>");
                    }

                    // The cap counts entries, including <err> ones.
                    if (names.Count >= 8) break;
                }

                return names.Count == 0 ? "(none)" : string.Join("|", names);
            }
            catch
            {
                return "(dump-error)";
            }
        }

        /// <summary>
        /// Records only the runtime type name of each non-null link, not its value, for example
        /// "Parent:Panel|Owner:Form".
        /// </summary>
        private static string DumpCommonLinks(object obj)
        {
            var candidates = new[] { "Parent", "Owner", "Ribbon", "Group", "Tab", "ContainerControl" };
            var outParts = new List<string>();
            foreach (var c in candidates)
            {
                var p = obj.GetType().GetProperty(c, BindingFlags.Public | BindingFlags.Instance);
                if (p == null || !p.CanRead) continue;
                try
                {
                    var v = p.GetValue(obj);
                    if (v == null) continue;
                    outParts.Add($"{c}:{v.GetType().Name}");
                }
                catch { }
            }

            return outParts.Count == 0 ? "(none)" : string.Join("|", outParts);
        }

        /// <summary>
        /// Identity comparer for the visited set: RuntimeHelpers.GetHashCode ignores any
        /// GetHashCode override, so two distinct objects that compare equal by value are both
        /// visited.
        /// </summary>
        private sealed class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            public static ReferenceEqualityComparer Instance { get; } = new ReferenceEqualityComparer();
            public bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}

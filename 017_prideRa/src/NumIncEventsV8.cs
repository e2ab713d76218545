/*
 * Declares the delegate type for block-inserting handlers. Each handler receives the sending
 * object and a BeginBlockInsertingEventArgs.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;
using prideRa.Numinc;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Colors = Autodesk.AutoCAD.Colors;

namespace prideRa
{
    public delegate void BeginBlockInsertingEventHandler(object sender, BeginBlockInsertingEventArgs e);
}

/*
 * A stopwatch kept in static fields shared by all callers. Call startTimer first. Then stopTimer
 * writes the elapsed seconds to the active document's command line; a stop 2.5 seconds after the
 * start prints "seconds:2.5".
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    public class Timer
    {
        public static DateTime startTime;
        public static DateTime stopTime;

        public static void startTimer()
        {
            startTime = DateTime.Now;
        }

        public static void stopTimer()
        {
            // This needs an active document, because MdiActiveDocument is read without a check.
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            stopTime = DateTime.Now;
            TimeSpan e = stopTime - startTime;
            // Without a prior startTimer, startTime keeps its default of DateTime.MinValue, so the
            // printed figure is huge. No newline is added after the message.
            ed.WriteMessage(string.Format("seconds:{0}", e.TotalSeconds));
        }
    }
}

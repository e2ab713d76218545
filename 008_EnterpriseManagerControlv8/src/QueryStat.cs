/*
 * Collects timing statistics for a keyed operation and writes them to the console or to the shared
 * logger; it also keeps a text path of steps. Each Start counts one query, restarts the per-run
 * stopwatch and resumes the cumulative one. The matching Stop pauses both and folds that run into
 * the minimum and maximum. Start and Stop must alternate, because Stop reads only the last run.
 * pathTracker keeps a string to which each Add appends an arrow and the new step.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace EnterpriseManagerControl.v8
{
    public class QueryStat
    {
        private string m_key;
        private Stopwatch m_totalTime;
        private Stopwatch m_delta;
        private TimeSpan m_minTime;
        private TimeSpan m_maxTime;
        private int m_nqueries;

        public QueryStat(string key)
        {
            m_key = key;
            m_totalTime = new Stopwatch();
            m_delta = new Stopwatch();
            m_minTime = new TimeSpan();
            // Min starts at the largest possible span and max at the smallest, so the first Stop
            // sets both; before any Stop, the writers print these extremes.
            m_minTime = TimeSpan.MaxValue;
            m_maxTime = new TimeSpan();
            m_maxTime = TimeSpan.MinValue;
            m_nqueries = 0;
        }

        public void Start()
        {
            m_nqueries++;
            m_delta.Reset();
            m_delta.Start();
            m_totalTime.Start();
        }

        public void Stop()
        {
            m_delta.Stop();
            m_totalTime.Stop();
            if (m_delta.Elapsed < m_minTime)
                m_minTime = m_delta.Elapsed;

            if (m_delta.Elapsed > m_maxTime)
                m_maxTime = m_delta.Elapsed;
        }

        public void WriteConsole()
        {
            System.Console.WriteLine("Key: " + m_key);
            System.Console.WriteLine($"queries: {m_nqueries} Total time; {m_totalTime.Elapsed.TotalMilliseconds} min Time: {m_minTime.TotalMilliseconds} max Time: {m_maxTime.TotalMilliseconds}");
            System.Console.WriteLine("----------------");
        }

        public void WriteTologFile()
        {
            Global.logger._logger.Info("Key: {0}", m_key);
            Global.logger._logger.Info("queries: {0} Total time; {1}  min Time: {2}  max Time: {3} ",
                m_nqueries, m_totalTime.Elapsed.TotalMilliseconds, m_minTime.TotalMilliseconds, m_maxTime.TotalMilliseconds);

            Global.logger.Info("---------------",false);
        }
    }


    public class pathTracker
    {
        private String m_currentPath;
        public void Add(string input)
        {
            // m_currentPath starts as null, which concatenates as empty, so Add("A") then Add("B")
            // gives " -> A -> B" with a leading arrow.
            m_currentPath = m_currentPath + " -> " + input;
        }
        public void Remove(string input)
        {
           int x= m_currentPath.IndexOf("->");
           if (x > 0)
           {

           }
        }
        public pathTracker()
        {
        }
        public string Path
        {
            get { return m_currentPath; }
            set { m_currentPath = value; }
        }
    }
}

/*
 * Writes timestamped, thread-tagged lines to a rotating set of log files through one process-wide
 * instance. InitLogger creates that instance once, and until then every static Log call is dropped
 * silently by the null-conditional forwarding. Construction shifts the existing files up by one
 * number, so each run starts with a fresh BriveRio_log01.cmlog, and each write checks the active
 * file's size and rotates again once it passes the limit. All writes share one lock and open,
 * append to and close the file per message. After a write failure the instance stops writing to
 * the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace BriveRio
{
    /// <summary>
    /// Class assists with logging information to the appropriate directories.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// The process-wide instance used by every static method. It stays null until InitLogger
        /// succeeds, so logging before that does nothing.
        /// </summary>
        private static Logger? logger;

        public string LoggingDirectory { get; set; }
        public string LoggingFileName { get; set; }
        /// <summary>
        /// Lock object exposed through SyncRoot. LogInternal and NewLineInternal hold it, so lines
        /// from different threads of this process are not interleaved and two threads never rotate
        /// at once.
        /// </summary>
        public readonly object _lock = new object();

        /// <summary>
        /// Cleared when rotation or a write fails. LogInternal only calls
        /// CreateNewLogFileIfNecessary while this is true, so once it is cleared on that path, no
        /// later message is written.
        /// </summary>
        private bool loggingFileValid = true;
        /// <summary>
        /// Size limit in bytes (16777216 is 16 MiB). A file larger than this is rotated before the
        /// next write.
        /// </summary>
        private static readonly long MAX_LOG_LENGTH = 16777216;
        /// <summary>
        /// Rotation moves numbers 00 through 05 up by one, so files 01 through 06 are the ones
        /// kept.
        /// </summary>
        private static readonly int MAX_LOG_FILES = 6;
        private static readonly string DefaultNewLoggingFileName = "BriveRio_log01.cmlog";

        public Logger(string dir)
        {
            // Rotates on every construction, so the previous run's log01 becomes log02 and this
            // instance starts an empty log01. A failure here reaches only the console and leaves
            // loggingFileValid false, so later messages are skipped.
            try
            {
                LoggingDirectory = dir;
                RotateLogs();
                LoggingFileName = DefaultNewLoggingFileName;
                loggingFileValid = true;
            }
            catch
            {
                Console.WriteLine("ERROR: Could not create log file.");
                loggingFileValid = false;
            }
        }

        /// <summary>
        /// Initializes the only globaly accessible logger for this application. Simply calls constructor and saves instance
        /// if directory exists. Does nothing if already initialized .
        /// </summary>
        public static void InitLogger(string dir)
        {
            // A second call does nothing. A missing directory also does nothing and leaves logging
            // off, since no directory is created here.
            if (logger != null || !Directory.Exists(dir))
            {
                return;
            }
            logger = new Logger(dir);
        }

        /// <summary>
        /// Allows the use of an application-wide threading lock.
        /// </summary>
        public object SyncRoot { get { return (_lock); } }

        /// <summary>
        /// Gets the full path to the current logging file.
        /// </summary>
        public string LoggingFilePath()
        {
            return System.IO.Path.Combine(this.LoggingDirectory, this.LoggingFileName);
        }

        public string TimeStampString()
        {
            // Local time with six fractional-second digits, wrapped in brackets.
            return DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.ffffff]");
        }

        /// <summary>
        /// Shifts each BriveRio_logNN.cmlog to NN+1, starting from 05, so each file is moved away
        /// before the next lower one takes its name. Going upward instead would overwrite newer
        /// logs: log01 only becomes log02 after log02 has already become log03.
        /// </summary>
        private void RotateLogs()
        {
            // Try to move logs up by one so that the active log becomes 01, and
            // the 6th most recent log is 06.
            for (int i = MAX_LOG_FILES - 1; i >= 0; i--) // go from oldest to newest
            {
                string old = System.IO.Path.Combine(LoggingDirectory, string.Format("BriveRio_log{0:D2}.cmlog", i));
                string rename = System.IO.Path.Combine(LoggingDirectory, string.Format("BriveRio_log{0:D2}.cmlog", i + 1));
                if (File.Exists(old))
                {
                    try
                    {
                        // Overwrite the destination if it exists
                        if (File.Exists(rename))
	                    {
                            // File.Move without an overwrite flag throws when the destination
                            // exists, so the destination is removed first.
                            File.Delete(rename);
                        }
                        File.Move(old, rename);
                    }
                    catch (Exception ex)
                    {
                        // A failed step is reported to the console, and the loop goes on with the
                        // next file.
                        Console.WriteLine($"RotateLogs[{i:D2}] failed: {ex.Message}");
                    }
                }
            }

            string lastPath = System.IO.Path.Combine(LoggingDirectory, string.Format("BriveRio_log{0}.cmlog", MAX_LOG_FILES));
            try                { File.Delete(lastPath); }
            catch (Exception ex) { Console.WriteLine($"RotateLogs{MAX_LOG_FILES} failed: {ex.Message}"); }
        }

        /// <summary>
        /// Called under the lock before each write. A missing file only resets the name, because
        /// AppendText creates the file. An oversized file is rotated first: a 17 MB log01 moves to
        /// log02, and the next message starts a new log01.
        /// </summary>
        public void CreateNewLogFileIfNecessary()
        {
            // Logging file missing or too large
            if (!File.Exists(LoggingFilePath()) || ((new FileInfo(LoggingFilePath())).Length) > MAX_LOG_LENGTH)
            {
                try
                {
                    if (File.Exists(LoggingFilePath()))
                    {
                        RotateLogs();
                    }
                    LoggingFileName = DefaultNewLoggingFileName;
                    loggingFileValid = true;
                }
                catch
                {
                    loggingFileValid = false;
                }
            }
        }

        /// <summary>
        /// Writes the given message to the log file, prefixed with the thread id and a time stamp.
        /// </summary>
        /// <param name="message">The string message to write to the log files.</param>
        public void LogInternal(string message)
        {
            // Locks may cause undesireable waits if this is called many times back to back.
            // However, keeping the locks will safeguard us from concurrency issues.
            lock (this.SyncRoot)
            {
                int threadNdx = Thread.CurrentThread.ManagedThreadId;
                // Pads the thread id to at least two digits, so thread 7 appears as [07]. Ids with
                // three or more digits appear in full.
                string threadNum = threadNdx.ToString().PadLeft(2, '0');
                string msg =
                    string.Format("[{0}]{1} {2}", threadNum, TimeStampString(), message);

                if (loggingFileValid)
                {
                    this.CreateNewLogFileIfNecessary();
                    // Checked again because CreateNewLogFileIfNecessary may clear the flag when
                    // rotation fails.
                    if (loggingFileValid)
                    {
                        //Write the log message
                        try
                        {
                            // AppendText creates the file if it is missing, and the using block
                            // closes it after each line, so no handle stays open between messages.
                            using (StreamWriter log = System.IO.File.AppendText(LoggingFilePath()))
                            {
                                log.WriteLine(msg);
                            }
                        }
                        catch
                        {
                            // The message itself is lost; only the console notes the failure.
                            Console.WriteLine("ERROR: Error while writing to log file.");
                            loggingFileValid = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins all arguments into one entry, with a space after each. Each Exception adds its
        /// type, message and stack trace, then the same for every inner exception. A null element
        /// throws, since ToString is called on it.
        /// </summary>
        public void LogInternal(params object[] args)
        {
            StringBuilder builder = new StringBuilder();
            foreach (object arg in args)
            {
                Exception? e = arg as Exception;
                if (e != null)
                {
                    do
                    {
                        builder.Append('[').Append(e.GetType().Name).Append("]: ").AppendLine(e.Message).Append(e.StackTrace).Append(' ');
                        e = e.InnerException;
                    }
                    while (e != null);
                }
                else
                {
                    builder.Append(arg.ToString()).Append(' ');
                }
            }
            LogInternal(builder.ToString());
        }

        /// <summary>
        /// The static entry points forward to the single instance and do nothing before InitLogger
        /// has run.
        /// </summary>
        public static void Log(string message)
        {
            logger?.LogInternal(message);
        }

        public static void PrintAndLog(string message)
        {
            // The console line is written even when no logger exists.
            Console.WriteLine(message);
            logger?.LogInternal(message);
        }

        /// <summary>
        /// Used for several arguments or non-string values; a single string binds to Log(string)
        /// instead.
        /// </summary>
        public static void Log(params object[] args)
        {
            logger?.LogInternal(args);
        }

        /// <summary>
        /// Unlike the params form, this writes a separate entry for each exception in the
        /// InnerException chain, outermost first.
        /// </summary>
        public static void Log(Exception e)
        {
            do
            {
                Log("[" + e.GetType().Name + "]: " + e.Message + "\n" + e.StackTrace);
                e = e.InnerException;
            }
            while (e != null);
        }

        /// <summary>
        /// LogWarning, LogError and LogNote differ only in the bracketed tag placed before the
        /// text.
        /// </summary>
        public static void LogWarning(string warning)
        {
            logger?.LogInternal("[WARNING]: " + warning);
        }

        public static void LogError(string error)
        {
            logger?.LogInternal("[ERROR]: " + error);
        }

        public static void LogNote(string note)
        {
            logger?.LogInternal("[NOTE]: " + note);
        }

        public static void LogDump(object obj)
        {
            logger?.LogInternal(obj.ToString());
        }

        public static void LogTrace(string message, object? obj = null)
        {
            if (obj != null)
            {
                logger?.LogInternal("[TRACE]: " + message + ", object: " + obj.ToString());
            }
            else
            {
                logger?.LogInternal("[TRACE]: " + message);
            }
        }

        /// <summary>
        /// Writes an empty line without the size check or rotation that LogInternal performs.
        /// </summary>
        public void NewLineInternal()
        {
            lock (this.SyncRoot)
            {
                if (loggingFileValid)
                {
                    //Write the log message
                    try
                    {
                        using (StreamWriter log = File.AppendText(LoggingFilePath()))
                        {
                            log.WriteLine("");
                        }
                    }
                    catch
                    {
                        Console.WriteLine("ERROR: Error while writing to log file.");
                        loggingFileValid = false;
                    }
                }
            }
        }

        public static void NewLine()
        {
            logger?.NewLineInternal();
        }

        protected void LogStackInternal(int skip)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("STACK DUMP:");
            // StackTrace(skip) leaves out that many frames, counted from this method.
            StackTrace stackTrace = new StackTrace(skip);
            builder.Append(stackTrace.ToString());
            LogInternal(builder.ToString());
        }

        /// <summary>
        /// Passing 2 + skip drops the LogStackInternal and StackDump frames, so the default skip of
        /// 0 starts the dump at the caller. Larger values drop further caller frames.
        /// </summary>
        public static void StackDump(int skip = 0)
        {
            // Skip the logging frames to get to the caller of this function
            logger?.LogStackInternal(2 + skip);
        }
    }
}

/*
 * Immutable event data for progress on a named file: the constructor stores a filename, a current
 * count and a maximum, which are exposed read-only.
 */
using System;

namespace Mitavan.Lib.Images
{
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// These fields are readonly, so the constructor's arguments replace the initializers and
        /// cannot change afterwards.
        /// </summary>
        private readonly int nProgress = 0;

        private readonly int nMaximum = 0;

        private readonly string nFilename = "";

        public ProgressEventArgs(string nFilename, int nProgress, int nMaximum)
        {
            this.nProgress = nProgress;
            this.nFilename = nFilename;
            this.nMaximum = nMaximum;
        }

        public string Filename
        {
            get
            {
                return nFilename;
            }
        }

        public int Progress
        {
            get
            {
               return nProgress;
            }
        }

        public int Maximum
        {
            get
            {
                return nMaximum;
            }
        }
    }
}

/*
 * Event data reporting whether a login succeeded, with a message.
 */
using System;

namespace Mitavan.Lib.Credentials.Legacy
{
    public class LoginCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so an unset result reads as not authenticated.
        /// </summary>
        public bool isAuth { get; set; } = false;
        public string Message { get; set; }

    }
}

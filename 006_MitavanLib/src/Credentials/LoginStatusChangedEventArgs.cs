/*
 * An EventArgs subclass that carries one read-only status message string, set once in the
 * constructor.
 */
using System;

namespace Mitavan.Lib.Credentials
{ 
    public class LoginStatusChangedEventArgs : EventArgs
    {
        public string StatusMessage { get; }
        public LoginStatusChangedEventArgs(string message)
        {
            StatusMessage = message; 
        }
    }
}

/*
 * Pairs an extension's identity with a flag saying whether it is enabled.
 */
namespace Mitavan.Lib.Credentials
{
    public class ExtensionState
    {
        public bool Enabled { get; set; }
        public ExtensionId Id { get; set; }
        public ExtensionState() { }
    }
}

namespace Mitavan.Lib.Credentials
{
    public class ExtensionId
    {
        /// <summary>
        /// ExtensionId must match exactly with those in the rules file. 
        /// We canot allow partial matches because we want to force the developers of extensions
        /// to only use one ID per extension.
        /// </summary>
        public long id0;
        public long id1;
        public long id2;
        public long id3;
        public string Pkg;
        public string description;
        public int SoftwareId;
        public ExtensionId() { }
    }
}

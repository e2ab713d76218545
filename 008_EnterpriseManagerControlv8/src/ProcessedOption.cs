using System;

namespace EnterpriseManagerControl.v8
{
    /// <summary>
    /// One option chosen in the part options dialog, with the option group it was chosen for;
    /// the control keeps them on a stack so the dialog can back up through them.
    /// </summary>
    [Serializable]
    public class ProcessedOption
    {
        public PartOptions Option { get; set; }

        public string Group { get; set; }
    }
}

using System;

namespace EnterpriseManagerControl.v8
{
    /// <summary>Two values held together (an option's material file and its layer name).</summary>
    [Serializable]
    public class Pair<T1, T2>
    {
        public T1 First { get; set; }

        public T2 Second { get; set; }
    }
}

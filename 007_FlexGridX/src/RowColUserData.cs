using System;

namespace FlexGridX
{
    public class RowColUserData
    {
        internal string ID { get; private set; }
        /// <summary>
        /// Store the arbitrary data in this property
        /// </summary>
        public object Tag { get; set; }

        public RowColUserData()
        {
            ID = Guid.NewGuid().ToString();
        }
    }
}

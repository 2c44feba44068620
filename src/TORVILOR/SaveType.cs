/*
 * Serializable save data: a list of entries, each holding a float time, a location string and a
 * danced flag, plus a list of integers; Clear empties both lists.
 */
using System;
using System.Collections.Generic;

namespace TORVILOR
{
    [Serializable]
    public class SaveType
    {
        [Serializable]
        public class InnerType
        {
            public float time;
            public bool danced;

            /// <summary>
            /// Starts as an empty string, not null.
            /// </summary>
            public string location = string.Empty;

            public InnerType(float time, string location)
            {
                this.time = time;
                this.location = location;
            }

            public InnerType()
            {
            }
        }

        public List<InnerType> typeList = new List<InnerType>();
        public List<int> orderList = new List<int>();

        public void Clear()
        {
            typeList.Clear();
            orderList.Clear();
        }
    }
}

#region Header
/**
 * ArrayMetadata.cs
 *   Stores information about array type properties.
 **/
#endregion

#region Using Directives
using System;
#endregion


namespace LitJson
{
    /// <summary>
    /// Type facts LitJson keeps for an array or list target. ElementType falls back to JsonData
    /// when no element type was set, so a default instance treats its elements as JsonData.
    /// </summary>
    internal struct ArrayMetadata
    {
        private Type element_type;
        private bool is_array;
        private bool is_list;

        public Type ElementType
        {
            get
            {
                if (element_type == null)
                {
                    return typeof(JsonData);
                }

                return element_type;
            }

            set { element_type = value; }
        }

        public bool IsArray
        {
            get { return is_array; }
            set { is_array = value; }
        }

        public bool IsList
        {
            get { return is_list; }
            set { is_list = value; }
        }
    }
}

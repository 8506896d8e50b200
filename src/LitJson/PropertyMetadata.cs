#region Header
/**
 * PropertyMetadata.cs
 *   Stores information about an object's properties.
 **/
#endregion


#region Using Directives
using System;
using System.Reflection;
#endregion


namespace LitJson
{
    /// <summary>
    /// Reflection facts for one member: its info, whether it is a field rather than a property, and
    /// its type.
    /// </summary>
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}

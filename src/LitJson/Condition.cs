#region Header
/**
 * Condition.cs
 *   JSON lexer condition.
 **/
#endregion


namespace LitJson
{
    /// <summary>
    /// Lexer states. InArray is pinned to 0, so the others are 1 through 4.
    /// </summary>
    internal enum Condition
    {
        InArray = 0,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}

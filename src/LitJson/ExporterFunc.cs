#region Header
/**
 * ExporterFunc.cs
 *   Delegates used to handle custom export functions.
 **/
#endregion


#region Using Directives
#endregion


namespace LitJson
{
    /// <summary>
    /// Untyped export callback that takes any object; the public generic form below is the typed
    /// variant.
    /// </summary>
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    /// <summary>
    /// Import counterpart: converts a read value into another object.
    /// </summary>
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}

#region Header
/**
 * WrapperFactory.cs
 *   Delegate for functions acting as wrapper factories.
 **/
#endregion


namespace LitJson
{
    /// <summary>
    /// Parameterless factory that returns an IJsonWrapper.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory ();
}

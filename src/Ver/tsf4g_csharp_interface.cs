namespace Ver
{
    /// <summary>
    /// The generated messages' contract under the Ver namespace; it is the global
    /// tsf4g_csharp_interface.
    /// </summary>
    public interface tsf4g_csharp_interface : global::tsf4g_csharp_interface
    {
    }
}

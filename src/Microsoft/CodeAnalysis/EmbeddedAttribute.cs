// ReSharper disable once CheckNamespace
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Marker attribute declared locally so the compiler can use it on this framework.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}

using System;

namespace Agilent.ECMAPI
{
    /// <summary>
    /// Marks a COM contract whose *_api companion returns the concrete types; it carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    internal sealed class CoVariantReturnTypesAttribute : Attribute
    {
    }
}

namespace Agilent.ECMAPI.Internal
{
}

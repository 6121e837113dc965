// Stand-in for Svelto.IoC's InjectAttribute: marks a property that the container fills.
using System;

namespace Svelto.IoC
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute
    {
    }
}

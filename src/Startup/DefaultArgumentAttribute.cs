/*
 * Attribute marking a field as the default argument, passing its argument type to the base
 * attribute.
 */
using System;
namespace HibernatingRhinos.Profiler.Client.Startup
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DefaultArgumentAttribute : ArgumentAttribute
    {
        public DefaultArgumentAttribute(ArgumentType type) : base(type)
        {
        }
    }
}

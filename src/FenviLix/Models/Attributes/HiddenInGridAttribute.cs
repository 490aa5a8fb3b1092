/*
 * Marker attribute for properties only; it carries no data, so its presence alone matters.
 */
using System;

namespace FenviLix.Models.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class HiddenInGridAttribute : Attribute
    {

    }
}

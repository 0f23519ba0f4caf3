/*
 * Defines an attribute with two public flags, AllMembers and Conditional, both false by default.
 */
using System;

namespace Android.Runtime
{
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}

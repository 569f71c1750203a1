/*
 * Attribute that tags a code element with a SystemEnum value given to its constructor.
 */
using System;

namespace DbEnt
{
    public class FeeRef2SystemAttribute : Attribute
    {
        public FeeRef2SystemAttribute(SystemEnum System)
        {
            this.System = System;
        }
        public SystemEnum System { get; set; }
    }
}

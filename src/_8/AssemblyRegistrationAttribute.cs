/*
 * An assembly-level attribute that stores the two strings given to its constructor in its Modulo
 * and Exp properties.
 */
namespace _8 {
    using Sys=System;

    [Sys::AttributeUsage(Sys::AttributeTargets.Assembly)]
    internal class AssemblyRegistrationAttribute:Sys::Attribute
    {
        public AssemblyRegistrationAttribute(string modulo,string exponent)
        {
            Modulo=modulo;
            Exp=exponent;
        }
        public string Modulo
        {
            get;
            set;
        }
        public string Exp
        {
            get;
            set;
        }
    }
}

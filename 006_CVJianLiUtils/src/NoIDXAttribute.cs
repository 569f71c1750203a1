/*
 * Properties marked with this are skipped by StringHelper.GetIDXString.
 */
namespace CVJianLi.Utils
{
    using System;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NoIDXAttribute : Attribute
    {
    }
}

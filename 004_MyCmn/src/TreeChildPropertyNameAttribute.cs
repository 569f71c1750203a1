/*
 * Attribute holding one string, Name, set at construction and changeable later, naming the
 * property used for a tree's child list in serialization.
 */
using System;

namespace MyCmn
{
    /// <summary>
    /// 树字段不可序列化,字段在序列化时的属性名
    /// </summary>
    public class TreeChildPropertyNameAttribute : Attribute
    {
        public TreeChildPropertyNameAttribute(string Name)
        {
            this.Name = Name;
        }
        public string Name { get; set; }
    }
  
}

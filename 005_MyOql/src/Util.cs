/*
 * Holds small shared types. JsonMsg wraps a message and a value for the front end, and
 * CommonTreeDict is a dictionary node with a Children list. Recursion walks a list of nodes depth
 * first, with a visitor deciding whether to descend, skip or stop. MyOqlConfigSect keeps the MyOql
 * configuration section in a static field once it is found. GetConfig then resolves an entity's
 * settings: db comes from the entity, then its group, then the root, and every other setting comes
 * from the entity element only.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using MyCmn;

namespace MyOql
{
    /// <summary>
    /// 返回给前端的消息
    /// </summary>
    [Serializable]
    public class JsonMsg<T>
    {
        public JsonMsg() { }

        public JsonMsg(string Message) { msg = Message; }

        /// <summary>
        /// 错误消息, 为空表示成功
        /// </summary>
        public string msg { get; set; }

        public T value { get; set; }
    }

    /// <summary>
    /// 树的节点
    /// </summary>
    [Serializable]
    public class CommonTreeDict : Dictionary<string, object>
    {
        [TreeChildPropertyName("Children")]
        public List<CommonTreeDict> Children { get; set; }
    }

    public enum RecursionReturnEnum
    {
        /// <summary>
        /// 继续子节点
        /// </summary>
        ContinueSub,
        /// <summary>
        /// 跳过子节点
        /// </summary>
        SkipSub,
        /// <summary>
        /// 停止
        /// </summary>
        Stop,
    }

    /// <summary>
    /// 深度优先遍历树
    /// </summary>
    public class Recursion<T>
    {
        /// <summary>
        /// 返回 false 表示已停止
        /// </summary>
        public bool Execute(List<T> Nodes, Func<T, List<T>> SubFunc, Func<T, RecursionReturnEnum> Visit)
        {
            // A null list counts as a finished branch, so a leaf whose SubFunc returns null needs
            // no special case.
            if (Nodes == null) return true;
            foreach (var node in Nodes)
            {
                var ret = Visit(node);
                if (ret == RecursionReturnEnum.Stop) return false;
                // Only ContinueSub descends, while SkipSub moves on to the next sibling. A Stop
                // anywhere below returns false here, and each enclosing call passes that straight
                // up, so the whole walk ends at once.
                if (ret == RecursionReturnEnum.ContinueSub && !Execute(SubFunc(node), SubFunc, Visit)) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 配置节 MyOql: 实体所用的连接串名等, 依次取 Entity, Group, 根节点的属性, 默认 db 为 "dbo".
    /// &lt;MyOql db="dbo"&gt;&lt;Group Name="Hr" db="hr"&gt;&lt;Entity Name="User" db=".." UsePower="IdPower" RowCacheColumn="Id" /&gt;&lt;/Group&gt;&lt;/MyOql&gt;
    /// </summary>
    public class MyOqlConfigSect : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section) { return section; }

        static XmlNode section;

        public static RuleRuntimeConfig GetConfig(string Name, string DbName, string Group)
        {
            // The static cache is filled only when the section is found. With no MyOql section,
            // GetSection is asked again on every call and all settings fall back to their
            // defaults.
            var root = section ?? (section = ConfigurationManager.GetSection("MyOql") as XmlNode);
            // A null Group is compared as the empty string, so it matches only a Group whose Name
            // attribute is empty. When no group matches, entities are looked up directly under the
            // root.
            var group = root == null ? null : root.SelectNodes("Group").Cast<XmlNode>().FirstOrDefault(o => Attr(o, "Name") == (Group ?? ""));
            var entity = (group ?? root) == null ? null : (group ?? root).SelectNodes("Entity").Cast<XmlNode>()
                .FirstOrDefault(o => Attr(o, "Name") == Name || Attr(o, "Name") == DbName);
            Func<string, string> get = key => Attr(entity, key) ?? Attr(group, key) ?? Attr(root, key);
            return new RuleRuntimeConfig
            {
                Name = Name,
                db = get("db") ?? "dbo",
                Type = Attr(entity, "Type"),
                ToShadow = Attr(entity, "ToShadow").AsBool(),
                UsePower = Attr(entity, "UsePower").ToEnum<MyOqlActionEnum>(),
                RowCacheColumn = Attr(entity, "RowCacheColumn"),
                PowerFilter = Attr(entity, "PowerFilter"),
            };
        }

        static string Attr(XmlNode node, string name)
        {
            if (node == null || node.Attributes == null || node.Attributes[name] == null) return null;
            return node.Attributes[name].Value;
        }
    }
}

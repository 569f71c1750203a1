/*
 * Reads a three-level configuration section made of an Entitys collection of Group elements, each
 * holding Entity elements, and resolves the database name for an entity. Each group and entity
 * keeps a link to its container, set when the configuration system calls CreateNewElement. So
 * every db property falls back upward: entity, then group, then collection, then the default dbo.
 * GetConfig finds entities across all groups, either by exact name or by a predicate.
 */
using MyCmn;
using System.Configuration;
using System.Collections.Generic;
using System;
namespace DbEnt
{
    public class MongoConfigSect : ConfigurationSection
    {
        //三级，EntityCollection.Group.EntityElement

        [ConfigurationProperty("Entitys", IsDefaultCollection = false)]
        public EntityCollection Entitys
        {
            get
            {
                // The as cast gives null, rather than throwing, if the stored value is not an
                // EntityCollection.
                return this["Entitys"] as EntityCollection;
            }
        }
        public class EntityCollection : ConfigurationElementCollection
        {
            /// <summary>
            /// An iterator, so func runs only as the caller enumerates. It walks groups and their
            /// entities in configuration order, and entities with the same name in different groups
            /// can both be yielded.
            /// </summary>
            public IEnumerable<GroupCollection.EntityElement> GetConfig(Func<GroupCollection.EntityElement, bool> func)
            {
                foreach (GroupCollection item in this)
                {
                    foreach (GroupCollection.EntityElement e in item)
                    {
                        if (func(e))
                        {
                            yield return e;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the first entity, across groups in order, whose Name equals Entity by
            /// case-sensitive string equality. When none matches, it returns a new entity inside a
            /// new empty group whose container is this collection, so that entity's db still
            /// resolves to this collection's db.
            /// </summary>
            public GroupCollection.EntityElement GetConfig(string Entity)
            {
                foreach (GroupCollection item in this)
                {
                    foreach (GroupCollection.EntityElement e in item)
                    {
                        if (e.Name == Entity)
                            return e;
                    }
                }

                //如果在配置文件中没有找到，就返回一个空的
                return new GroupCollection.EntityElement(new GroupCollection(this));
            }



            /// <summary>
            /// 数据模型定义所在数据库
            /// </summary>
            [ConfigurationProperty("db", IsRequired = false)]
            public string db
            {
                get
                {
                    // If ValueProc reports no value for the db attribute, the default dbo is
                    // returned. For example, an Entitys element with no db gives dbo to every
                    // group and entity that also lacks one.
                    string db = ValueProc.AsString(this["db"], "");
                    if (ValueProc.HasValue(db)) return db;
                    return "dbo";
                }
            }
            /// <summary>
            /// The configuration system calls this for each Group element it reads; passing this
            /// sets the group's Container, which GroupCollection.db needs for its fallback.
            /// </summary>
            protected override ConfigurationElement CreateNewElement()
            {
                return new GroupCollection(this);
            }

            /// <summary>
            /// The element always comes from CreateNewElement, so the cast yields a
            /// GroupCollection; groups are keyed by Name.
            /// </summary>
            protected override object GetElementKey(ConfigurationElement element)
            {
                GroupCollection c = element as GroupCollection;
                return c.Name;
            }


            /// <summary>
            /// BasicMap lets children appear directly as Group elements (named by ElementName),
            /// with no add, remove or clear directives.
            /// </summary>
            public override ConfigurationElementCollectionType CollectionType
            {
                get
                {
                    return ConfigurationElementCollectionType.BasicMap;
                }
            }

            protected override string ElementName
            {
                get
                {
                    return "Group";
                }
            }

            public class GroupCollection : ConfigurationElementCollection
            {
                /// <summary>
                /// Group的包容器，EntityCollection
                /// </summary>
                public EntityCollection Container { get; private set; }
                /// <summary>
                /// Group的包容器，EntityCollection
                /// </summary>
                public GroupCollection(EntityCollection entityCollection)
                {
                    Container = entityCollection;
                }
                [ConfigurationProperty("Name")]
                public string Name
                {
                    get
                    {
                        return (string)this["Name"];
                    }
                }



                /// <summary>
                /// 数据模型定义所在数据库
                /// </summary>
                [ConfigurationProperty("db", IsRequired = false)]
                public string db
                {
                    get
                    {
                        string db = ValueProc.AsString(this["db"], "");
                        if (ValueProc.HasValue(db)) return db;
                        // Falls back to the collection's db, e.g. a group without db under an
                        // Entitys element with db="x" gives x.
                        return this.Container.db;
                    }
                }
                protected override ConfigurationElement CreateNewElement()
                {
                    // Links each Entity element to this group so EntityElement.db can fall back to
                    // it.
                    return new EntityElement(this);
                }

                protected override object GetElementKey(ConfigurationElement element)
                {
                    EntityElement c = element as EntityElement;
                    return c.Name;
                }


                public override ConfigurationElementCollectionType CollectionType
                {
                    get
                    {
                        return ConfigurationElementCollectionType.BasicMap;
                    }
                }

                protected override string ElementName
                {
                    get
                    {
                        return "Entity";
                    }
                }



                public class EntityElement : ConfigurationElement
                {
                    /// <summary>
                    /// Entity的包容器，Group
                    /// </summary>
                    public GroupCollection Container { get; private set; }
                    /// <summary>
                    /// Entity的包容器，Group
                    /// </summary>
                    public EntityElement(GroupCollection groupCollection)
                    {
                        Container = groupCollection;
                    }
                    [ConfigurationProperty("Name")]
                    public string Name
                    {
                        get
                        {
                            return this["Name"] as string;
                        }
                    }

                    /// <summary>
                    /// 数据模型定义所在数据库
                    /// </summary>
                    [ConfigurationProperty("db", IsRequired = false)]
                    public string db
                    {
                        get
                        {
                            string db = ValueProc.AsString(this["db"], "");
                            if (ValueProc.HasValue(db))
                            {
                                return db;
                            }
                            // Last step of the chain. For example, an entity without db in a group
                            // without db, under a collection without db, resolves to dbo.
                            return this.Container.db;
                        }
                    }
                }
            }
        }

    }
}

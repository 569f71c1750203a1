/*
 * Models a folder in per-user web storage as a tree. Each directory owns a list of subdirectories
 * and a list of files, each created on first read. The add and rename methods keep names unique
 * within a list by appending a counter in parentheses. CreateName uses the instance field index as
 * its counter across its recursive calls and resets it to zero once a free name is found, so every
 * call on one directory shares that field.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DbEnt.MongoModel
{
    /// <summary>
    /// Web存储中的目录
    /// </summary>
    public class WebDirectory : WebFileBase
    {


        /// <summary>
        /// Trace with siblings a and a(1), asking for a: a is taken, so index becomes 1 and the
        /// name becomes a(1). That is taken too, so index becomes 2, the text is cut at the last
        /// parenthesis and the name becomes a(2), which is returned. Names compare
        /// case-sensitively. Any last parenthesis cuts, so a taken x(draft) yields x(1). A
        /// parenthesis at position 0 is kept.
        /// </summary>
        private string CreateName<T>(List<T> fileBases, string name) where T : WebFileBase
        {
            var c = fileBases.FirstOrDefault(c1 => c1.Name == name);
            if (c != null)
            {
                index++;
                var strName = name;
                var i = strName.LastIndexOf("(");
                if (i > 0)
                {

                    strName = strName.Substring(0, i);
                }

                name = string.Format(strName + "({0})", index);

                return CreateName<T>(fileBases, name);
            }
            index = 0;
            return name;
        }

        List<WebDirectory> _webDirectories;
        public List<WebDirectory> SubDirectories
        {
            get
            {
                // Never returns null. The private setter lets RemoveDirectory drop a removed
                // child's lists.
                return _webDirectories ?? (_webDirectories = new List<WebDirectory>());
            }
            private set
            {
                _webDirectories = value;
            }
        }

        List<WebFile> _webFiles;
        public List<WebFile> Files
        {
            get
            {
                return _webFiles ?? (_webFiles = new List<WebFile>());
            }
            private set
            {
                _webFiles = value;
            }
        }

        /// <summary>
        /// Being a private field, it is not mapped by the driver's default class map.
        /// </summary>
        int index = 0;
        /// <summary>
        /// 添加一个文件夹
        /// </summary>
        /// <param name="name">文件名</param>
        /// <returns>新添加的文件夹</returns>
        public WebDirectory AddDirectory(string name)
        {
            var subDirectory = new WebDirectory();
            subDirectory.Parent = this;
            subDirectory.ModifyAt = DateTime.Now;
            subDirectory.Name = CreateName(this.SubDirectories, name);
            SubDirectories.Add(subDirectory);
            return subDirectory;
        }

        /// <summary>
        /// 添加一个文件
        /// </summary>
        /// <param name="webFile">文件</param>
        /// <returns>新添加的文件,如果文件为null返回null</returns>
        public WebFile AddFile(WebFile webFile)
        {
            if (webFile == null)
                return null;
            // The passed file is renamed in place. Its Parent is not set here and stays whatever
            // the WebFile was constructed with.
            webFile.Name = CreateName(this.Files, webFile.Name);
            Files.Add(webFile);
            return webFile;
        }

        /// <summary>
        /// 移除文件夹
        /// </summary>
        /// <param name="name">文件夹名</param>
        public void RemoveDirectory(string name)
        {
            // Removes only the first subdirectory with exactly this name. Its lists are nulled so
            // anything still holding it sees empty, freshly created lists.
            var remWebDirectory = SubDirectories.FirstOrDefault(c => c.Name == name);
            if (remWebDirectory != null)
            {
                remWebDirectory.SubDirectories = null;
                remWebDirectory.Files = null;
                SubDirectories.Remove(remWebDirectory);
            }
        }

        public void RemoveFile(ObjectId id)
        {
            // Matches by ObjectId, not by name; an unknown id does nothing.
            var remWebFile = Files.FirstOrDefault(c => c.Id == id);
            if (remWebFile != null)
            {
                Files.Remove(remWebFile);
            }
        }


        public void ReNameDirectory(WebDirectory webDirectory, string name)
        {

            // The directory itself is excluded so that renaming it to its current name leaves the
            // name unchanged instead of adding a counter.
            webDirectory.Name = CreateName(this.SubDirectories.Where(o => o != webDirectory).ToList(), name);
        }

        public void ReNameFile(WebFile file, string fileName)
        {
            file.Name = CreateName(this.Files.Where(o => o != file).ToList(), fileName);
        }


    }
}

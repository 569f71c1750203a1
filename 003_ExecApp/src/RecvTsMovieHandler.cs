/*
 * Watches PathName for new .ts segment files and copies the segment numbered one below each new
 * file into a dated folder next to the watched one. Each copy is recorded in the "movie"
 * collection, and old dated folders are removed when free disk space falls low. Do starts the
 * watcher and then blocks on console input until "exit". Meanwhile watcher_Created runs for each
 * Created event. DiskMinFreeSize is in gigabytes.
 */
using System;
using System.Linq;
using System.IO;

using MyCmn;
using DbEnt;
using MongoDB.Driver;
using MongoDB.Bson;

using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ExecApp
{
    public class RecvTsMovieHandler : ICommandHandler
    {

        public string PathName { get; set; }

        public int DiskMinFreeSize { get; set; }

        public RecvTsMovieHandler(CmdArgs arg)
        {
            // This default is set before ToModel runs, so an argument can replace it.
            DiskMinFreeSize = 10;
            arg.ToModel(this);
        }
        public string Do()
        {
            var di = new DirectoryInfo(PathName);
            if (!di.Exists)
            {
                return "文件：" + di + ",不存在！";
            }
            var watcher = new FileSystemWatcher(di.FullName, "*.ts");

            watcher.IncludeSubdirectories = false;
            // Only file-name changes raise events, and only Created is handled.
            watcher.NotifyFilter = NotifyFilters.FileName;

            watcher.EnableRaisingEvents = true;
            watcher.Created += new FileSystemEventHandler(watcher_Created);
            MyConsole.WriteLine("监控已经运行", ConsoleColor.Green);
            // This loop keeps the process and its watcher alive, since returning from Do ends the
            // handler.
            while (true)
            {
                var line = Console.ReadLine();
                if (line == "exit")
                {
                    break;
                }
                Console.WriteLine("输入 exit 退出");
            }
            return "";
        }

        void watcher_Created(object sender, FileSystemEventArgs e)
        {
            MyConsole.Write(e.Name, ConsoleColor.Yellow);
            var fileNameWithoutExt = e.Name.MySplit('.').First();
            var nameParts = fileNameWithoutExt.MySplit('_');
            // The file that gets copied is the one numbered one below the file just created. For
            // example, "cam_15.ts" gives the prefix "cam", curIndex 14 and newFileName
            // "cam_14.ts".
            var curIndex = nameParts.Last().AsInt(0) - 1;
            var newFileName = nameParts.Take(nameParts.Length - 1).Join("_") + "_" + curIndex + "." + e.Name.MySplit('.').Last();
            // The save root is a sibling of the watched folder with "_Save" appended, for example
            // D:\hls becomes D:\hls_Save.
            var targetPathRoot = new FileInfo(e.FullPath).Directory.FullName + "_Save";

            var dateString = DateTime.Today.ToString("yyyy-MM-dd");
            var targetDir = targetPathRoot + "\\" + dateString;
            var targetPath = targetDir + "\\" + newFileName;
            var sourcePath = new FileInfo(e.FullPath).Directory.FullName + "\\" + newFileName;
            // The first segment (index 0) or a name without "_<index>" has no previous segment to copy.
            if (!File.Exists(sourcePath)) return;
            // created is true only for the first segment of a new day, so the disk check runs at
            // most once for each new dated folder.
            var created = false;
            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
                created = true;
            }
            // Overwriting lets a repeated event for the same segment replace the earlier copy.
            File.Copy(sourcePath, targetPath, true);
            MyConsole.Write(":" + targetPath, ConsoleColor.Green);
            Console.WriteLine();

            //写入动态列表
            mor_movie.movie.Insert(new MovieInfo()
            {
                Index = curIndex,
                CreateAt = DateTime.Now,
                Url = "~/" + dateString + "/" + newFileName
            });

            //硬盘空间不够
            if (created && new DriveInfo(new FileInfo(targetPath).Directory.Root.Name.MySplit(':').First()).AvailableFreeSpace < new CpuSize() { Value = DiskMinFreeSize, Unit = CpuSizeEnum.GB }.ChangeUnit(CpuSizeEnum.Byte).Value)
            {
                //排序，取得最靠前的一半，删除。
                var oldFolderNames = new DirectoryInfo(targetPathRoot).GetDirectories().Select(o => o.Name)
                    .OrderBy(o => o.AsDateTime()).ToList();
                // Folders are ordered by their names read as dates, oldest first, and the older
                // half (rounded down) is deleted. With 5 folders, 2 are deleted, and with a single
                // folder none are deleted.
                oldFolderNames.Take(oldFolderNames.Count() / 2).All(o =>
                {
                    Directory.Delete(targetPathRoot + "\\" + o, true);
                    // The folder name is the day, so records with CreateAt from that midnight up
                    // to the next one are removed. This matches because the folder date comes from
                    // Today and CreateAt comes from Now.
                    var begin = o.AsDateTime();
                    var end = begin.AddDays(1);

                    // The delete is started and not waited on.
                    mor_movie.movie.DeleteManyAsync(t => t.CreateAt >= begin && t.CreateAt < end);
                    return true;
                });
            }
        }

        /// <summary>
        /// One record per copied segment, holding its index, the time of the copy, and a URL
        /// relative to the _Save root in the form "~/yyyy-MM-dd/name".
        /// </summary>
        public class MovieInfo
        {
            public int Index { get; set; }
            public DateTime CreateAt { get; set; }
            public string Url { get; set; }
        }

        public class mor_movie
        {
            /// <summary>
            /// Calls mor.Get for the "movie" collection on every access.
            /// </summary>
            public static IMongoCollection<MovieInfo> movie
            {
                get
                {
                    return mor.Get<MovieInfo>("movie");
                }
            }
        }
    }
}

/*
 * Invokes the ExecApp entry point with command-line arguments inside a fresh temporary folder,
 * then reads the log file the run leaves there. The tests check the command list printed when no
 * usable command is given, and the messages for a missing switch or folder.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The program's start, through Program.Main as the command line runs it.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The current directory is switched to a new folder so each run's log lands alone. The
        /// console writer and the directory are restored in finally. The log file is named after
        /// the first argument, or "ExecApp" when no argument is given.
        /// </summary>
        internal static string RunMain(params string[] args)
        {
            var old = Console.Out;
            var dir = Path.Combine(Path.GetTempPath(), "execapp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                var main = typeof(ExecApp.MyApp).Assembly.EntryPoint;
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                // Disposes whatever writer the run left on Console.Out before the log is read,
                // then puts back the previous writer.
                Console.Out.Dispose();
                Console.SetOut(old);
                Environment.CurrentDirectory = cwd;
            }
            var name = args.Length > 0 ? args[0] : "ExecApp";
            return File.ReadAllText(Path.Combine(dir, name + ".log"));
        }

        [Fact]
        public void NoCommandListsTheSixCommands()
        {
            var log = RunMain();
            Assert.Equal("命令：Copy2Es CopyMongo CopyMongo2 HlsSave JsonToEs RecvTsMovie", log.Trim());
        }

        [Fact]
        public void UnknownCommandListsTheCommands()
        {
            Assert.StartsWith("命令：", RunMain("Nothing", "/Name", "x"));
            // A command named after the interface itself is not accepted and also prints the
            // command list.
            Assert.StartsWith("命令：", RunMain("ICommand"));
        }

        [Fact]
        public void HandlerGetsItsSwitchesAndItsResultIsLogged()
        {
            // The message names the switch that is missing: Name in the first run, Url in the
            // second.
            Assert.Equal("请提供 Name 参数", RunMain("HlsSave", "/Host", "http://127.0.0.1:9").Trim());
            Assert.Equal("请提供 Url 参数", RunMain("HlsSave", "/Name", "cam").Trim());
        }

        [Fact]
        public void RecvTsMovieRejectsAMissingFolder()
        {
            Assert.Equal("文件：nosuchdir,不存在！", RunMain("RecvTsMovie", "/PathName", "nosuchdir").Trim());
        }
    }
}

/*
 * Runs one command named by the first argument: it finds the matching handler class, sends console
 * output to a log file, and prints either the handler's result or the list of known commands.
 */
using MyCmn;
using System;
using System.Linq;

namespace ExecApp
{
    class Program
    {
        /// <summary>
        /// ExecApp.exe 命令 /参数 值 ...
        /// </summary>
        static void Main(string[] args)
        {
            MyApp.Init();
            var command = args.FirstOrDefault() ?? "";
            Console.SetOut(new LogWriter((command.HasValue() ? command : "ExecApp") + ".log"));
            // The lookup ignores case and does not throw, so "sync" finds ExecApp.SyncHandler and
            // an unknown name gives null.
            var type = typeof(Program).Assembly.GetType("ExecApp." + command + "Handler", false, true);
            if (command.HasNoValue() || type == null || !type.IsClass || !typeof(ICommandHandler).IsAssignableFrom(type))
            {
                Console.WriteLine("命令：" + typeof(Program).Assembly.GetTypes()
                    .Where(o => o.IsClass && typeof(ICommandHandler).IsAssignableFrom(o))
                    .Select(o => o.Name.Slice(0, -"Handler".Length)).OrderBy(o => o).Join(" "));
                return;
            }
            // The handler needs a constructor that takes CmdArgs, which is built from all
            // arguments with '/' marking options.
            var handler = (ICommandHandler)Activator.CreateInstance(type, new CmdArgs(args, '/'));
            Console.WriteLine(handler.Do());
        }
    }
}

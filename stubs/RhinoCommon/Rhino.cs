// Stand-in for RhinoCommon's RhinoApp and RhinoDoc: Rhino, a CAD system, is not rebuilt here. It holds the
// members the plug-in calls and the least of the host's part: the command line is the console, and a
// document is only its name.
using System;
using System.Collections.Generic;
using System.IO;
using Rhino.Commands;

namespace Rhino
{
    public static class RhinoApp
    {
        /// <summary>The commands of the loaded plug-ins, by EnglishName.</summary>
        internal static readonly Dictionary<string, Command> Commands = new Dictionary<string, Command>();

        public static void WriteLine(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }

        /// <summary>Runs the command whose EnglishName is typed against the active document.</summary>
        /// <returns>True when the command returns Success.</returns>
        public static bool RunScript(string script)
        {
            Command command;
            if (!Commands.TryGetValue(script, out command))
            {
                WriteLine("Unknown command: {0}", script);
                return false;
            }
            return command.RunCommand(RhinoDoc.ActiveDoc, RunMode.Interactive) == Result.Success;
        }
    }

    public class RhinoDoc
    {
        public static RhinoDoc ActiveDoc { get; private set; }

        public string Name { get; private set; }

        /// <summary>Makes the document at path the active one. No file is read: the document takes its name alone.</summary>
        public static void OpenFile(string path)
        {
            ActiveDoc = new RhinoDoc { Name = Path.GetFileName(path) };
        }
    }
}

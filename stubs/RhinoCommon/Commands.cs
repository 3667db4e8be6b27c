// Stand-in for RhinoCommon's Rhino.Commands: what a command is, and what it returns to Rhino.
using System;

namespace Rhino.Commands
{
    public enum Result { Success, Failure }

    public enum RunMode { Interactive }

    public enum Style { ScriptRunner }

    /// <summary>Tells Rhino how to run the command; the stand-in runs every command alike.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandStyleAttribute : Attribute
    {
        public CommandStyleAttribute(Style styleArguments) { }
    }

    public abstract class Command
    {
        public abstract string EnglishName { get; }

        protected internal abstract Result RunCommand(RhinoDoc doc, RunMode mode);
    }
}

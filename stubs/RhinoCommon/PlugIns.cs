// Stand-in for RhinoCommon's Rhino.PlugIns.PlugIn.
using System;
using Rhino.Commands;

namespace Rhino.PlugIns
{
    public abstract class PlugIn
    {
        /// <summary>Creates each Command class of the plug-in's assembly, as Rhino does when it loads the plug-in.</summary>
        protected PlugIn()
        {
            foreach (var type in GetType().Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(Command)) && !type.IsAbstract)
                {
                    var command = (Command)Activator.CreateInstance(type);
                    RhinoApp.Commands[command.EnglishName] = command;
                }
            }
        }
    }
}

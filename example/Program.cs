// The start: does Rhino's part. It opens the document named by its argument, loads the plug-in, and runs
// each command name typed at the Command: prompt against that document, until the input ends.
using System;
using Rhino;

RhinoDoc.OpenFile(args[0]);
new CompilerPlugin();
Console.Write("Command: ");
for (var name = Console.ReadLine(); name != null; name = Console.ReadLine())
{
    RhinoApp.RunScript(name.Trim());
    Console.Write("Command: ");
}
Console.WriteLine();

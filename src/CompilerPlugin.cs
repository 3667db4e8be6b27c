using Rhino.PlugIns;

/// <summary>
/// The plug-in's one class: Rhino creates it, then each of its commands.
/// </summary>
public class CompilerPlugin : PlugIn
{
    /// <summary>
    /// Called by every command before it runs its script. The plug-in carries no Python library beside
    /// its scripts, so there is nothing to load.
    /// </summary>
    public static void LoadLibraries()
    {
    }
}

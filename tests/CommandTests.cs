/*
 * Runs plug-in commands as the prompt does and checks what their scripts print. The static
 * constructor registers the commands once; Run opens a document, runs one command and captures the
 * console.
 */
using System;
using System.IO;
using System.Reflection;
using Rhino;
using Xunit;

public class CommandTests
{
    static CommandTests()
    {
        // Registers each command in RhinoApp.Commands; without it RunScript reports an unknown
        // command and returns false.
        new CompilerPlugin();
    }

    /// <summary>Runs the typed command against a document of that name, as Rhino does; returns what it printed.</summary>
    static string Run(string command, string document)
    {
        var console = Console.Out;
        var output = new StringWriter();
        // The scripts' sys.stdout writes to Console.Out at each call, so this redirect captures
        // their prints.
        Console.SetOut(output);
        try
        {
            RhinoDoc.OpenFile(document);
            Assert.True(RhinoApp.RunScript(command));
        }
        finally
        {
            // Restored in finally so a failing assertion does not leave later tests writing into
            // this buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Theory]
    [InlineData("CHECK_ACTIVE")]
    [InlineData("TorritiaAddFoot")]
    [InlineData("TorritiaFootSlots")]
    [InlineData("TorritiaGetPoints")]
    [InlineData("TorritiaIllustratorPlugIns")]
    [InlineData("TorritiaPNGUnroll")]
    [InlineData("json")]
    public void Command_RunsItsScriptAgainstTheDocument(string command)
    {
        Assert.Equal(command + ": model.3dm" + Environment.NewLine, Run(command, "model.3dm"));
    }

    [Fact]
    public void Command_IsHandedTheDocumentOfEachRun()
    {
        // OpenFile keeps only the file name, so "models/first.3dm" prints as "first.3dm".
        Assert.Equal("json: first.3dm" + Environment.NewLine, Run("json", "models/first.3dm"));
        Assert.Equal("json: second.3dm" + Environment.NewLine, Run("json", "second.3dm"));
    }

    [Fact]
    public void DecryptString_RefusesNullAndNonBase64_AndKeepsEmpty()
    {
        var decrypt = typeof(Command_json).GetMethod("DecryptString", BindingFlags.NonPublic | BindingFlags.Instance);
        // Invoke wraps what the method throws in TargetInvocationException, hence the
        // InnerException checks.
        Func<string, object> call = text => decrypt.Invoke(new Command_json(), new object[] { text });
        Assert.IsType<ArgumentNullException>(Assert.Throws<TargetInvocationException>(() => call(null)).InnerException);
        Assert.Equal(string.Empty, call(string.Empty));
        Assert.IsType<FormatException>(Assert.Throws<TargetInvocationException>(() => call("not Base64!")).InnerException);
    }
}

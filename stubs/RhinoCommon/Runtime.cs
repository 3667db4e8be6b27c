// Stand-in for RhinoCommon's PythonScript and PythonCompiledCode, handing on to IronPython. As in Rhino,
// all scripts share one engine, scriptcontext.doc is the document they work on, and what they print goes
// to the command line, here the console.
using System;
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;

namespace Rhino.Runtime
{
    public class PythonScript
    {
        static readonly ScriptEngine s_engine = CreateEngine();
        static readonly ScriptScope s_scriptcontext = s_engine.CreateModule("scriptcontext");
        internal readonly ScriptScope Scope = s_engine.CreateScope();

        static ScriptEngine CreateEngine()
        {
            var engine = Python.CreateEngine();
            engine.GetSysModule().SetVariable("stdout", new CommandLine());
            return engine;
        }

        public static PythonScript Create()
        {
            return new PythonScript();
        }

        /// <returns>The compiled code, or null when the script does not compile.</returns>
        public PythonCompiledCode Compile(string script)
        {
            try
            {
                // Compiled as statements, so that the __name__ set in the scope stays.
                return new PythonCompiledCode(s_engine.CreateScriptSourceFromString(script, SourceCodeKind.Statements).Compile());
            }
            catch (SyntaxErrorException)
            {
                return null;
            }
        }

        public object ScriptContextDoc
        {
            set { s_scriptcontext.SetVariable("doc", value); }
        }

        public void SetVariable(string name, object value)
        {
            Scope.SetVariable(name, value);
        }
    }

    public class PythonCompiledCode
    {
        readonly CompiledCode m_code;

        internal PythonCompiledCode(CompiledCode code)
        {
            m_code = code;
        }

        public void Execute(PythonScript scope)
        {
            m_code.Execute(scope.Scope);
        }
    }

    /// <summary>The scripts' sys.stdout (public, for Python to call its write).</summary>
    public class CommandLine
    {
        public void write(string text)
        {
            Console.Out.Write(text);
        }
    }
}

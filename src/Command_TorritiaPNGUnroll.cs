using System;
using System.Linq;
using System.Reflection;
using Rhino;
using Rhino.Commands;
using Rhino.Runtime;
using System.Resources;

/// <summary>
    /// <para>Every RhinoCommon .cs file must have at least one 'public class' derived from Rhino.Commands.Command.</para>
    /// <para>The class must have a parameterless constructor, and it must override EnglishName.</para>
    /// <para>The CommandStyle attribute is optional (control Rhino's actions during command execution).</para>
    /// <para>Optionally override RunCommand() and add command code.</para>
    /// </summary>
    [CommandStyle(Style.ScriptRunner)]
    public class Command_TorritiaPNGUnroll : Command
    {
        /// <summary>
        /// Both fields belong to this command instance and stay null until the first run that loads
        /// and compiles the script; later runs reuse them.
        /// </summary>
        PythonScript m_script = null;
        PythonCompiledCode m_compiledCode = null;

        public override string EnglishName
        {
            get { return "TorritiaPNGUnroll"; }
        }

        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            // Runs on every invocation, before any compile or execute, so the Python libraries are
            // loaded even when the compiled code is already cached.
            CompilerPlugin.LoadLibraries();

            // The script is read, decrypted and compiled only while no compiled code is cached. A
            // run where compiling returns null leaves the cache empty, so the next run tries
            // again.
            if (null == m_compiledCode)
            {
                var resources = new System.Resources.ResourceManager("ScriptCode", Assembly.GetExecutingAssembly());
                // The resource key matches EnglishName. A missing key makes GetString return null,
                // and DecryptString then throws ArgumentNullException rather than reaching the
                // failure message below.
                var text = resources.GetString("TorritiaPNGUnroll");
                text = DecryptString(text);

                m_script = PythonScript.Create();
                m_compiledCode = m_script.Compile(text);
            }

            if (null == m_compiledCode)
            {
                RhinoApp.WriteLine("The script code for {0} could not be retrieved or compiled.", EnglishName);
                return Result.Failure;
            }

            // Set on every run, not just the first, because each invocation may pass a different
            // document.
            m_script.ScriptContextDoc = doc;     // store the doc in the context so the script can know what doc to talk about
            // Makes the script's "if __name__ == '__main__'" block run, as it would for a
            // top-level script.
            m_script.SetVariable("__name__", "__main__");

            // execute the compiled script
            m_compiledCode.Execute(m_script);
            // Success is returned whenever Execute returns. Exceptions thrown by the script are
            // not caught here.
            return Result.Success;
        }

        /// <summary>
        /// Decrypts an encrypted string.
        /// </summary>
        /// <param name="text">Text to decrypt.</param>
        /// <returns>Returns a decrypted string.</returns>
        /// <exception cref="System.ArgumentNullException">If text is null.</exception>
        private string DecryptString(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            if (text.Length == 0)
            {
                return string.Empty;
            }
            // Invalid Base64 throws FormatException.
            byte[] cipherbytes = System.Convert.FromBase64String(text);
            var service = new System.Security.Cryptography.RijndaelManaged();
            // Guid.ToByteArray yields 16 bytes, which matches the 128-bit key and block sizes set
            // here.
            service.KeySize = 128;
            service.BlockSize = 128;
            service.Key = Guid.Empty.ToByteArray();
            service.IV = Guid.Empty.ToByteArray();
            // Mode, padding, key and IV must match the settings used to encrypt the resource, or
            // decryption fails or produces garbage.
            service.Mode = System.Security.Cryptography.CipherMode.CBC;
            service.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            var transform = service.CreateDecryptor();
            // PKCS7 strips 1 to 16 padding bytes. For example, 32 cipher bytes give 16 to 31
            // plaintext bytes. Bad padding throws CryptographicException.
            byte[] input = transform.TransformFinalBlock(cipherbytes, 0, cipherbytes.Length);
            return System.Text.Encoding.UTF8.GetString(input);
        }
    }

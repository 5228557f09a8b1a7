// A replacement of the IronPython 1.x hosting API (PythonEngine, CompiledCode), with only the
// members that AI Editor calls; it hands the real work to IronPython 3.4.2, so scripts are Python 3.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;

namespace IronPython.Hosting
{
    /// <summary>
    /// One Python engine with one module scope: console lines, compiled files and Globals all
    /// read and write the same variables.
    /// </summary>
    public class PythonEngine
    {
        private ScriptEngine engine;
        private ScriptScope scope;

        /// <summary>
        /// The scope's own dictionary, so the program and the scripts see each other's globals.
        /// </summary>
        public IDictionary<object, object> Globals;

        public PythonEngine()
        {
            engine = Python.CreateEngine();
            scope = engine.CreateScope();
            // Statements and expressions add only __builtins__ to the scope, never a None entry.
            Globals = engine.CreateScriptSourceFromString("globals()", SourceCodeKind.Expression).Execute<IDictionary<object, object>>(scope);
        }

        public void LoadAssembly(Assembly assembly)
        {
            engine.Runtime.LoadAssembly(assembly);
        }

        public void Import(string module)
        {
            Execute("import " + module);
        }

        public void SetStandardOutput(Stream stream)
        {
            engine.Runtime.IO.SetOutput(stream, Encoding.ASCII);
        }

        public void SetStandardError(Stream stream)
        {
            engine.Runtime.IO.SetErrorOutput(stream, Encoding.ASCII);
        }

        public void Execute(string code)
        {
            engine.CreateScriptSourceFromString(code, SourceCodeKind.Statements).Execute(scope);
        }

        /// <summary>
        /// Reads and compiles the file now; the code runs in the engine's scope.
        /// </summary>
        public CompiledCode CompileFile(string path)
        {
            return new CompiledCode(engine.CreateScriptSourceFromFile(path, Encoding.UTF8, SourceCodeKind.Statements).Compile(), scope);
        }
    }

    public class CompiledCode
    {
        private Microsoft.Scripting.Hosting.CompiledCode code;
        private ScriptScope scope;

        public CompiledCode(Microsoft.Scripting.Hosting.CompiledCode code, ScriptScope scope)
        {
            this.code = code;
            this.scope = scope;
        }

        public void Execute()
        {
            code.Execute(scope);
        }
    }
}

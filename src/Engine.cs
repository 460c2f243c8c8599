/*
 * Hosts an IronPython engine whose output and error streams go to a log writer supplied by the
 * caller. The constructor builds the engine, adds a library folder under AWP_ROOT182 to its search
 * paths and creates one shared scope. Prime places the DesignAssessment object and the root path
 * in that scope and writes a banner; RunScript then runs script files in that scope, and UnInit
 * closes the writer. Failures are reported through DAAssemblyException and produce a 0 return.
 */
using Ansys.Common.Interop.ANSYSCore;
using Ansys.Common.Interop.DSApplicationScripting;
using Ansys.Common.Interop.DSMath;
using Ansys.Common.Interop.DSObjectTypes;
using Ansys.Common.Interop.DSSheetsScripting;
using Ansys.Common.Interop.MechanicalObjects;
using IronPython;
using IronPython.Hosting;
using IronPython.Modules;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using System;
using System.Collections.Generic;
using System.IO;


namespace Ans.Simulation.DesignAssessmentAssembly
{
    public class Engine
    {
        Controller _Parent;
        private ScriptEngine engine;
        private ScriptScope scope;
        private StreamWriter _fStream;
        private String _AWPROOT;

        /// <summary>
        /// Closes and releases the caller's writer, which is unusable afterwards, and drops the
        /// engine and scope. A second call does nothing harmful because the writer is nulled.
        /// Returns 1 in every case.
        /// </summary>
        public int UnInit()
        {
            if(_fStream != null)
            {
                _fStream.Close();
                _fStream.Dispose(); 
                _fStream = null;
            }

            scope = null;
            engine = null;

            return 1;
        }

        public void putParent(Controller parent)
        {
            _Parent = parent;
        }

        public Engine(string OutDir, StreamWriter f)
        {
            try
            {   // IronPython 3 always uses true division in scripts, e.g. 3/2 is 1.5, not 1.
                Dictionary<string, Object> options = new Dictionary<string, Object>();
                options["Debug"] = true;
                engine = Python.CreateEngine(options);

                engine.ImportModule("clr");
                engine.ImportModule("sys");

                engine.GetSysModule();

                ICollection<String> engineSearchPaths = engine.GetSearchPaths();
                // If AWP_ROOT182 is unset, the null concatenates as empty, so the added path
                // starts at the separator.
                _AWPROOT = Environment.GetEnvironmentVariable("AWP_ROOT182");
                engineSearchPaths.Add(_AWPROOT + Path.DirectorySeparatorChar + "commonfiles" + Path.DirectorySeparatorChar + "IronPython" + Path.DirectorySeparatorChar + "Lib");
                engine.SetSearchPaths(engineSearchPaths);

                _fStream = f;

                // Passing both the byte stream and the writer sends either kind of Python write to
                // the same log, and errors share it with normal output.
                engine.Runtime.IO.SetOutput(_fStream.BaseStream, f);
                engine.Runtime.IO.SetErrorOutput(_fStream.BaseStream, f);
                scope = engine.CreateScope();
            }
            catch (Exception e)
            {
                // A failure here is only reported, so engine or scope may stay null; later calls
                // then fail inside their own try blocks and return 0.
                DAAssemblyException.GenerateError(e, OutDir);
            }
        }

        public int RunScript(String ScriptPath)
        {
            int retVal = 1;

            try
            {
                ScriptSource source = engine.CreateScriptSourceFromFile(ScriptPath);
                // Runs in the shared scope, so variables from Prime and globals left by earlier
                // scripts are visible; Flush pushes buffered output to the log.
                source.Execute(scope);
                _fStream.Flush();
            }
            catch (Exception e)
            {
                retVal = 0;
                DAAssemblyException.GenerateError(e, ScriptPath);
            }

            return retVal;
        }

        public int Prime(DesignAssessment DesignAssessmentObject)
        {
            int retVal = 1;

            try
            {
                // Must run before any script that reads DesignAssessment or AWPROOT, because
                // RunScript adds no variables of its own.
                scope.SetVariable("DesignAssessment", DesignAssessmentObject);
                scope.SetVariable("AWPROOT", _AWPROOT);
                ScriptSource source = engine.CreateScriptSourceFromString("print(\"/////////////////////////////////////////////////////////////////////////////////\")");
                source.Execute(scope);
                source = engine.CreateScriptSourceFromString("print(\"/////////////////////////////////////////////////////////////////////////////////\")");
                source.Execute(scope);
                source = engine.CreateScriptSourceFromString("print(\"/////////////////   Design Assessment Assembly Python Log   /////////////////////\")");
                source.Execute(scope);
                source = engine.CreateScriptSourceFromString("print(\"/////////////////////////////////////////////////////////////////////////////////\")");
                source.Execute(scope);
                source = engine.CreateScriptSourceFromString("print(\"/////////////////////////////////////////////////////////////////////////////////\")");
                source.Execute(scope);
                _fStream.Flush();
            }
            catch (Exception e)
            {
                retVal = 0;
                DAAssemblyException.GenerateError(e);
            }
            return retVal;
        }
    }
}

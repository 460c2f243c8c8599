/*
 * Gives scripts the paths and solver output file of a Design Assessment run, on top of the path
 * fields and log writer it inherits from Helper_Base. The read-only path properties return those
 * inherited fields as they are, and UserFilesDirectory derives a user_files folder from the system
 * directory. The solver output methods append to, empty or replace the file at _SolverOut, and
 * report a missing file as a DAAssemblyException warning instead of throwing. RunMAPDL passes on
 * the _WBHostObject field, which AssignWBCALHost sets. The deprecated getters each emit a notice
 * and then return the same kind of value as the member the notice names.
 */
using System;
using System.IO;
using System.Xml;
using Ansys.Common.Interop.DSAMKSAL;
using Ansys.Common.Interop.DesignAssessmentAssembly;
using Ansys.Common.Interop.AnsysWB;
using Environment = System.Environment;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    public class Helper : Helper_Base, IHelper
    {
        #region Helper Constructor

        /// <summary>
        /// All four arguments go unchanged to Helper_Base. The results helper is built only after
        /// the base constructor has run, and it is handed this instance.
        /// </summary>
        public Helper(string cPath, string SolverOutputPath, string solverPath, bool IsSolve)
            : base(cPath, SolverOutputPath, solverPath, IsSolve)
        {
            _ResultsHelper = new ResultsHelper(this);
        }

        #endregion

        #region Path Properties

        public string GeometryPath
        {
            get
            {
                return _GeomPath;
            }
        }

        public string ResultPath
        {
            get
            {
                return _ResultPath;
            }
        }

        /// <summary>
        /// Returns _FinalResultPath. UserFilesDirectory derives its path from this value.
        /// </summary>
        public string SystemDirectory
        {
            get
            {
                return _FinalResultPath;
            }
        }

        public string SolverOutputFilePath
        {
            get
            {
                return _SolverOut;
            }
        }

        public string UserFilesDirectory
        {
            get
            {
                string dirString = "";

                string solverOutputString = SystemDirectory;
                string nameString = "_files" + Path.DirectorySeparatorChar + "dp";

                // The marker must start beyond the second character. When it is absent (IndexOf
                // gives -1) or starts at index 0 or 1, the property returns an empty string.
                if (solverOutputString.IndexOf(nameString) > 1)
                {
                    // Adding 6, the length of "_files", keeps the text up to and including that
                    // folder name and drops the separator and the dp folder.
                    dirString = solverOutputString.Substring(0, solverOutputString.IndexOf(nameString) + 6);
                    dirString = dirString + Path.DirectorySeparatorChar + "user_files";
                }

                return dirString;
            }
        }

        #endregion

        #region Public Helper Methods

        public void AppendToSolverOutputFile(string AdditionText)
        {
            // File.AppendText creates the file when it does not exist, so appending needs no
            // existence check, unlike clearing.
            using (StreamWriter w = File.AppendText(_SolverOut))
            {
                w.WriteLine(AdditionText);
                w.Flush();
                w.Close();
            }
        }

        public void ClearSolverOutputFile()
        {
            // Deleting and recreating the file leaves an empty file at the same path. A missing
            // file is not created; it is only reported as a level 1 warning.
            if (File.Exists(_SolverOut))
            {
                File.Delete(_SolverOut);
                StreamWriter w = File.CreateText(_SolverOut);
                w.Close();
                w.Dispose();
                w = null;
            }
            else
                DAAssemblyException.GenerateWarning(1, "Solver Output file does not exist: " + _SolverOut);
        }

        /// <summary>
        /// Stores the text in the inherited _lastError field. No member of this class reads it
        /// back.
        /// </summary>
        public void setLastError(string errorString)
        {
            _lastError = errorString;
        }

        public void ReplaceSolverOutputFile(string FileLoc)
        {
            // The source must exist. The current output file is deleted first, because File.Copy
            // without an overwrite flag throws when the target already exists. Both steps are
            // written to the internal log.
            if (File.Exists(FileLoc))
            {
                if (File.Exists(_SolverOut))
                {
                    File.Delete(_SolverOut);
                    WriteToLogInternal("Deleting Solver Output file: " + _SolverOut);
                }
                File.Copy(FileLoc, _SolverOut);
                WriteToLogInternal("Replaced Solver Output file with: " + FileLoc);
            }
            else
                DAAssemblyException.GenerateWarning(1, "File location does not exist when replacing Solver Output file: " + FileLoc);
        }

        public void RunMAPDL(string input, string output, string Params)
        {
            IDSDAProcessHelper sadaProcessHelper = new DSDAProcessHelper();
            int rc;
            try
            {
                sadaProcessHelper.RunMAPDLForDA(input, output, Params, _WBHostObject, out rc);
                // A return code below 1 counts as a failure. That case and any exception from the
                // run both end as a level 1 warning, so the caller gets no exception from this
                // call.
                if (rc < 1)
                {
                    DAAssemblyException.GenerateWarning(1, "Failed to run MAPDL");
                }
            }
            catch (Exception ex)
            {
                DAAssemblyException.GenerateWarning(1, ex.ToString());
            }
            
        }
        #endregion

        #region Public Run Helper Methods

        public void AssignWBCALHost(Object WBHost)
        {
            // A null host is ignored, and the host stored before stays in place. The cast to IWB
            // throws when the object does not implement that interface, and by then _WBHostObject
            // has already been replaced.
            if (WBHost != null)
            {
                _WBHostObject = WBHost;
                _WBHost = (IWB)_WBHostObject;
            }
        }

        #endregion 

        #region DEPRECATED METHODS

        //Functional
        public int getUnits()
        {
            // Each deprecated getter sends its notice through GenerateDeprecateWarning before
            // returning, so the caller gets both the value and a warning.
            string Info1 = "To obtain the Unit System from the Design Assessment class, use DesignAssessment.Units.";
            string Info2 = "To obtain the Unit System used in an upstream system from the Solution class, use Solution.Units.";

            DAAssemblyException.GenerateDeprecateWarning(Info1, Info2);
            return _Units;
        }

        //Functional

        public string getSolverOut()
        {
            string Info1 = "To obtain the Solver Output Filepath from the Helper class, use Helper.SolverOutputFilePath.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            return SolverOutputFilePath;
        }

        //Functional
        public string getOutputFile()
        {
            string Info1 = "To obtain the Output File Location from the Helper class, use Helper.SystemDirectory.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            // Returns _ScriptOut, a field that no other member in this class returns.
            return _ScriptOut;
        }

        //Functional

        public string getGeometryPath()
        {
            string Info1 = "To obtain the Geometry Filepath from the Helper class, use Helper.GeometryPath.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            return GeometryPath;
        }

        //Functional

        public string getResultPath()
        {
            string Info1 = "To obtain the Result Filepath from the Helper class, use Helper.ResultPath.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            return ResultPath;
        }

        //Functional
        public string getSystemDirectory()
        {
            string Info1 = "To obtain the System Directory from the Helper class, use Helper.SystemDirectory.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            return SystemDirectory;
        }

        //Functional
        public StreamWriter getLogFile()
        {
            string Info1 = "To write to the Debug Log File, use the python command: print \"Enter text here.\".";
            string Info2 = "To replace the Solver Output File in the Helper class, use Helper.ReplaceSolverOutputFile( string FileLoc ).";

            DAAssemblyException.GenerateDeprecateWarning(Info1, Info2);
            // Returns the inherited writer object itself, not a new stream.
            return _fStream;
        }

        //Back-End
        public void WriteToLog(string str)
        {
            string Info1 = "To write to the Debug Log File, use the python command: print \"Enter text here.\".";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            // After the notice, the text goes through WriteToLogInternal, the same call
            // ReplaceSolverOutputFile uses for its log entries.
            WriteToLogInternal(str);
        }

        //Functional
        public void setSolverOutputTextFile(string FilePath)
        {
            string Info1 = "To replace the Solver Output File in the Helper class, use Helper.ReplaceSolverOutputFile( string FileLoc ).";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            // Behaves exactly like ReplaceSolverOutputFile, including its warning when the source
            // file is missing.
            ReplaceSolverOutputFile(FilePath);
        }

        /// <summary>
        /// Unlike the getters above, these two accessors emit no deprecation notice.
        /// </summary>
        public string getCaeRepPath()
        {
            return _CaeRepPath;
        }

        public XmlDocument getCaeRepDoc()
        {
            return _CaeRepDoc;
        }
        #endregion
    }
}

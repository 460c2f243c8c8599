// Stand-ins for the host program's interfaces to the plug-in (not the host's own code): the
// controller and helper interfaces the host drives, its host object and its solver.
using System;
using System.IO;

namespace Ansys.Common.Interop.DesignAssessmentAssembly
{
    public interface IHelper
    {
        void AssignWBCALHost(Object WBHost);
    }

    public interface IController
    {
        int Init(string CAERepPath, object mesh, object assembly, string SolverOutLog, string CallerTypeSolve);
        void AssignWBPostController(Object WBPostController);
        void ClearWBPostController();
        int PrimeScript();
        int RunScript(string ScriptPath);
        int UnInit();
        IHelper Helper();
    }
}

namespace Ansys.Common.Interop.AnsysWB
{
    public interface IWB { }

    /// <summary>A plain host object: the solver stand-in only needs one to be handed on.</summary>
    public class WBHost : IWB { }
}

namespace Ansys.Common.Interop.DSAMKSAL
{
    public interface IDSDAProcessHelper
    {
        void RunMAPDLForDA(string input, string output, string parameters, object host, out int rc);
    }

    /// <summary>
    /// Solver stand-in: there is no solver here. It reads the input file and writes the output
    /// file from it (the parameters, then each input line numbered) and sets rc to 1; a missing
    /// input file sets rc to 0 and writes nothing.
    /// </summary>
    public class DSDAProcessHelper : IDSDAProcessHelper
    {
        public void RunMAPDLForDA(string input, string output, string parameters, object host, out int rc)
        {
            rc = 0;
            if (!File.Exists(input))
                return;
            string[] lines = File.ReadAllLines(input);
            using (StreamWriter w = File.CreateText(output))
            {
                w.WriteLine("Solver stand-in run of " + input);
                w.WriteLine("Parameters: " + parameters);
                for (int i = 0; i < lines.Length; i++)
                    w.WriteLine((i + 1) + ": " + lines[i]);
                w.WriteLine("Lines read: " + lines.Length);
            }
            rc = 1;
        }
    }
}

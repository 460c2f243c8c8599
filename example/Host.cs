// Example host: does the host program's part and no more. It loads the mesh file into the mesh
// stand-ins, then drives the plug-in's Controller through IController as the host does.
using System;
using System.Collections.Generic;
using System.IO;
using Ans.Simulation.DesignAssessmentAssembly;
using Ansys.Common.Interop.AnsStdObjects;
using Ansys.Common.Interop.AnsysWB;
using Ansys.Common.Interop.DesignAssessmentAssembly;
using Ansys.Common.Interop.DSPartMgr;
using Ansys.Common.Interop.WBPostServer;

public static class Host
{
    /// <summary>Runs one evaluation; returns the lines it prints, the script log last.</summary>
    public static List<string> Run(string caerep, string meshFile, string script, string callerType)
    {
        List<string> output = new List<string>();
        // The log path comes from the caerep's folder, so a relative "work/model.caerep" gives
        // "script.log" in the absolute work folder; the same path goes to Init and is read back at
        // the end.
        string caerepDir = Path.GetDirectoryName(Path.GetFullPath(caerep));
        string log = Path.Combine(caerepDir, "script.log");
        // The using block keeps the mesh alive through every controller step, including UnInit,
        // and disposes it before the log is read.
        using (AssemblyMesh mesh = new AssemblyMesh(meshFile))
        {
            IController controller = new Controller();
            // Only an Init result of exactly 1 runs the later steps. Any other value, or an
            // exception (which Step turns into 0), skips straight to reading the log.
            if (Step(output, "Init", () => controller.Init(Path.GetFullPath(caerep), mesh, new PmAssembly(mesh), log, callerType)) == 1)
            {
                // The two Assign calls return nothing, so each lambda reports 1 to fit Step's
                // Func<int>.
                Step(output, "AssignWBPostController", () => { controller.AssignWBPostController(new WBPostController(caerepDir)); return 1; });
                Step(output, "AssignWBCALHost", () => { controller.Helper().AssignWBCALHost(new WBHost()); return 1; });
                // From here on the steps run whatever the earlier ones return; only Init gates
                // them.
                Step(output, "PrimeScript", controller.PrimeScript);
                Step(output, "RunScript", () => controller.RunScript(script));
                Step(output, "UnInit", controller.UnInit);
            }
        }
        output.Add("---- script log ----");
        output.AddRange(File.ReadAllLines(log));
        return output;
    }

    /// <summary>
    /// Records "name: rc", or "name: failed: message" on an exception. An exception counts as 0 and
    /// is not rethrown, so one failing call does not stop the later steps.
    /// </summary>
    private static int Step(List<string> output, string name, Func<int> call)
    {
        int rc;
        try { rc = call(); }
        catch (Exception e)
        {
            output.Add(name + ": failed: " + e.Message);
            return 0;
        }
        output.Add(name + ": " + rc);
        return rc;
    }

    public static int Main(string[] args)
    {
        // Needs exactly four arguments, and the fourth must be "Solve" or "Evaluate" with that
        // exact case; anything else prints the usage line and exits with 2.
        if (args.Length != 4 || (args[3] != "Solve" && args[3] != "Evaluate"))
        {
            Console.Error.WriteLine("usage: DesignAssessmentHost <caerep> <mesh file> <script> Solve|Evaluate");
            return 2;
        }
        foreach (string line in Run(args[0], args[1], args[2], args[3]))
            Console.WriteLine(line);
        // Exits with 0 even when a step failed; step results appear only in the printed lines.
        return 0;
    }
}

/*
 * Tests the Controller lifecycle from Init through PrimeScript and RunScript to UnInit. Most tests
 * run Python through Sample.Run and check the printed result codes and the log. The others drive
 * Controller directly on an AssemblyMesh: they call Init with the caerep path, the mesh, a
 * PmAssembly over that mesh, the log path and the caller name, and end with UnInit so the log is
 * released before they read it.
 */
using System;
using System.IO;
using Ans.Simulation.DesignAssessmentAssembly;
using Ansys.Common.Interop.AnsStdObjects;
using Ansys.Common.Interop.DesignAssessmentAssembly;
using Ansys.Common.Interop.DSPartMgr;
using Xunit;

/// <summary>Issue: the plug-in builds and starts; Init, PrimeScript, RunScript, mesh queries, UnInit.</summary>
public class StartTests
{
    [Fact]
    public void InitBuildsTheModelWithScaledCoordinates()
    {
        string output = new Sample().Run(
            "s = da.SolutionSelections()[0]\n" +
            "print('counts', mesh.NodeCount, mesh.ElementCount, len(mesh.GetBodies()), da.SolutionSelectionCount, len(s.Solutions()), da.AttributeGroupCount, da.AttributeGroups()[0].AttributeCount, da.DAResultCount)\n" +
            "n = mesh.NodeById(9)\n" +
            "print('node9 %.6f %.6f %.6f' % (n.X, n.Y, n.Z))\n");
        Assert.Contains("Init: 1", output);
        // The counts are 18 nodes, 8 elements and 2 bodies; one solution selection with two
        // solutions; two attribute groups, the first holding three attributes; and three results.
        Assert.Contains("counts 18 8 2 1 2 2 3 3", output);
        // 100 mm in the mesh file is 0.1 m in the MKS solver units.
        Assert.Contains("node9 0.100000 0.100000 0.000000", output);
    }

    [Fact]
    public void PrimeScriptWritesTheBannerAndExposesTheModel()
    {
        // The model is exposed under the global name DesignAssessment, and AWPROOT is defined but
        // None in this host.
        string output = new Sample().Run("print('model', type(DesignAssessment).__name__, AWPROOT)\n");
        Assert.Contains("PrimeScript: 1", output);
        Assert.Contains("/////////////////   Design Assessment Assembly Python Log   /////////////////////", output);
        Assert.Contains("model DesignAssessment None", output);
    }

    [Fact]
    public void RunScriptResolvesAnEnvironmentVariableInThePath()
    {
        Sample sample = new Sample();
        Directory.CreateDirectory(sample.In("scripts"));
        // Printing 3/2 as 1.5 shows the script runs with Python 3 division.
        File.WriteAllText(sample.In(Path.Combine("scripts", "env.py")), "print('ran from', 3/2)\n");
        // The %NAME% form in the script path must expand to this folder, or the run cannot find
        // env.py.
        Environment.SetEnvironmentVariable("DA_TEST_SCRIPTS", sample.In("scripts"));
        string output = sample.Run("", scriptPath: "%DA_TEST_SCRIPTS%/env.py");
        Assert.Contains("RunScript: 1", output);
        Assert.Contains("ran from 1.5", output);
    }

    [Fact]
    public void ASyntaxErrorFailsTheRunAndLogsLineAndColumn()
    {
        string output = new Sample().Run("print('before')\nx = (1,\n");
        Assert.Contains("RunScript: 0", output);
        Assert.Contains("## LINE - 6", output);
        Assert.Contains("## COLUMN - 1", output);
        // Nothing after the first ---- marker may contain 'before', because a syntax error stops
        // the script before any statement runs.
        Assert.DoesNotContain("before", output.Substring(output.IndexOf("----")));
    }

    [Fact]
    public void MeshQueriesAnswerFromTheMesh()
    {
        string output = new Sample().Run(
            "e = mesh.ElementById(2)\n" +
            "print('elem', e.Description, list(e.NodeIds()), [n.Id for n in e.Nodes()])\n" +
            "n = mesh.NodeById(3)\n" +
            "print('conn', list(n.ConnectedElementIds()), [x.Id for x in n.ConnectedElements()])\n" +
            "print('unknown', mesh.ElementById(99), mesh.NodeById(99))\n" +
            "print('all', len(mesh.Nodes()), len(mesh.Elements()))\n" +
            "print('byids', [x.Id for x in mesh.NodesByIds(Array[Int32]([4, 99, 16]))], [x.Id for x in mesh.ElementsByIds(Array[Int32]([8, 1]))])\n" +
            "beam = mesh.ElementById(8)\n" +
            "last = mesh.NodeById(list(beam.NodeIds())[-1])\n" +
            "print('beam', beam.Description, last.Id, last.IsOrientationNode, mesh.NodeById(16).IsOrientationNode)\n" +
            "print('section', beam.CrossSectionData is not None, mesh.ElementById(1).CrossSectionData)\n" +
            "print('bodies', [b.getID() for b in mesh.GetBodies()])\n");
        Assert.Contains("elem Quadrilateral,Shell [2, 3, 10, 9] [2, 3, 10, 9]", output);
        Assert.Contains("conn [2, 3] [2, 3]", output);
        Assert.Contains("No DAElements were found in the MeshData with the specified Id.", output);
        Assert.Contains("unknown None None", output);
        Assert.Contains("all 18 8", output);
        // Unknown id 99 is skipped, and the results keep the requested order, as 8 before 1 shows.
        Assert.Contains("byids [4, 16] [8, 1]", output);
        // The beam's nodes are 16, 17 and 18; only the last of them is its orientation node.
        Assert.Contains("beam Beam 18 True False", output);
        Assert.Contains("section True None", output);
        Assert.Contains("bodies [1, 2]", output);
    }

    [Fact]
    public void UnInitClosesTheLogAndASecondInitWorks()
    {
        Sample sample = new Sample();
        string first = sample.Run("print('first run')\n");
        Assert.Contains("UnInit: 1", first);
        // The log was closed: it can be opened for writing again.
        using (FileStream f = new FileStream(sample.In("script.log"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        string second = sample.Run("print('second run', mesh.NodeCount)\n");
        Assert.Contains("Init: 1", second);
        Assert.Contains("second run 18", second);
        // The second log does not carry the first run's output, so Init starts the log afresh.
        Assert.DoesNotContain("first run", second);
    }

    [Fact]
    public void ErrorsOtherThanSyntaxErrorsAreLoggedWithTheirOwnText()
    {
        Sample sample = new Sample();
        using (AssemblyMesh mesh = new AssemblyMesh(sample.In("sample.mesh")))
        {
            IController controller = new Controller();
            Assert.Equal(1, controller.Init(sample.In("sample.caerep"), mesh, new PmAssembly(mesh), sample.In("script.log"), "Solve"));
            // Never thrown, so its Source is null.
            Assert.Equal("unthrown", Assert.Throws<Exception>(() => DAAssemblyException.GenerateError(new Exception("unthrown"))).Message);
            // GenerateError throws an exception with the same message and logs it; an extra
            // argument is listed before the reason.
            Assert.Equal("with argument", Assert.Throws<Exception>(() => DAAssemblyException.GenerateError(new Exception("with argument"), "a.py")).Message);
            controller.UnInit();
        }
        string log = File.ReadAllText(sample.In("script.log"));
        Assert.Contains("## REASON - System.Exception: unthrown", log);
        Assert.Contains("## ARGUMENTS - Argument(1) = a.py ; \n## REASON - System.Exception: with argument", log);
    }

    [Fact]
    public void ASecondInitOnTheSameMeshReadsTheSameElements()
    {
        Sample sample = new Sample();
        File.WriteAllText(sample.In("read.py"), "m = DesignAssessment.MeshData\nprint('elements', m.ElementCount, list(m.ElementById(6).NodeIds()), list(m.ElementById(8).NodeIds()))\n");
        using (AssemblyMesh mesh = new AssemblyMesh(sample.In("sample.mesh")))
        {
            // Two Controllers in turn on one AssemblyMesh must read the same elements each time,
            // so nothing in the first run may change what the second one sees.
            for (int run = 0; run < 2; run++)
            {
                IController controller = new Controller();
                Assert.Equal(1, controller.Init(sample.In("sample.caerep"), mesh, new PmAssembly(mesh), sample.In("script.log"), "Solve"));
                Assert.Equal(1, controller.PrimeScript());
                Assert.Equal(1, controller.RunScript(sample.In("read.py")));
                controller.UnInit();
                Assert.Contains("elements 8 [6, 7, 14, 13] [16, 17, 18]", File.ReadAllText(sample.In("script.log")));
            }
        }
    }

    [Fact]
    public void ABodyMadeWithoutIdsTakesAShellThickness()
    {
        // A body built with the parameterless constructor still accepts a shell thickness and
        // reports it back.
        DABodyClass body = new DABodyClass();
        body.setShellSectionDataStructure(0.004);
        Assert.Equal(0.004, body.UnderlyingShellSectionDataStructure().Thickness());
    }
}

using System.IO;
using Ans.Simulation.DesignAssessmentAssembly;
using Ansys.Common.Interop.AnsStdObjects;
using Ansys.Common.Interop.DesignAssessmentAssembly;
using Ansys.Common.Interop.DSPartMgr;
using Ansys.Common.Interop.WBPostServer;
using Xunit;

/// <summary>Issue: solution results read through the post-processor stand-in.</summary>
public class PostTests
{
    /// <summary>
    /// Unpacks the first selection's two solutions as st (static) and mo (modal); the first three
    /// tests put this line ahead of their scripts.
    /// </summary>
    private const string Static = "st, mo = da.SolutionSelections()[0].Solutions()\n";

    [Fact]
    public void SolutionResultsReadTheResultFile()
    {
        string output = new Sample().Run(Static +
            "u = st.CreateSolutionResult('Displacement', 'UX', 'Distance')\n" +
            "print('ux', u.DisplayType, u.DisplayStyle, u.ComponentCount, u.ResultSetCount, u.GetNumDataSets(), u.GetDataSetId(0), u.GetDataSetTime(1), list(u.NodalValues(3)))\n" +
            "s = st.CreateSolutionResult('Stress', 'SEQV', 'Stress')\n" +
            "print('seqv', s.DisplayType, list(s.ElementalValues(2)), s.ElementalValues(99))\n" +
            "t = st.CreateSolutionResult('Tensor', 'S', 'Stress')\n" +
            "print('s', t.DisplayType, t.DisplayStyle, t.ComponentCount, list(t.ElementNodalValues(1, 9)))\n" +
            "print('invalid', u.NodalValues(999))\n" +
            "print('placeholder', list(u.ElementalValues(1)))\n");
        // The data-set accessors take zero-based positions: position 0 holds set id 1 and position
        // 1 has time 2.0, out of two sets.
        Assert.Contains("ux Nodal Scalar 1 2 2 1 2.0 [0.002]", output);
        // An element id the file lacks gives None in the script, together with a logged message.
        Assert.Contains("seqv Elemental [90000000.0] None", output);
        Assert.Contains("Element ID is not valid: 99", output);
        // The ElementNodal tensor result gives six components for ids 1 and 9.
        Assert.Contains("s ElementNodal Tensor 6 [120000000.0, 22000000.0, 0.0, 5200000.0, 0.0, 0.0]", output);
        Assert.Contains("Node Id is not valid: 999", output);
        Assert.Contains("invalid None", output);
        // Asking a nodal result for elemental values logs the domain mismatch. It returns one
        // placeholder value, double.MaxValue, printed as 1.7976931348623157e+308.
        Assert.Contains("Elemental Result is requested, but results are not stored at elements, results are WBPOST_RESULT_DOMAIN_NODES based.", output);
        Assert.Contains("placeholder [1.7976931348623157e+308]", output);
    }

    [Fact]
    public void TheQuerySelectsTheDataSetAndAMissingExpressionIsAnError()
    {
        string output = new Sample().Run(Static +
            "u = st.CreateSolutionResult('Displacement', 'UX', 'Distance')\n" +
            "u.ResultSet = 1\n" +
            "print('set', list(u.NodalValues(4)))\n" +
            "u.ResultTimeFrequency = 2.0\n" +
            "print('time', '%.4f' % u.NodalValues(4)[0])\n" +
            "print('sets', [(x.ResultTimeFrequency, '%.4f' % x.NodalValues(3)[0]) for x in st.CreateSolutionResultSets(2, 'UX', 'UX', 'Distance')[-2:]])\n" +
            "print('modal', list(mo.CreateSolutionResult('Mode', 'UZ', 'Distance').NodalValues(14)))\n" +
            "try:\n" +
            "    st.CreateSolutionResult('Bad', 'NOPE', 'Stress').NodalValues(1)\n" +
            "except Exception as e:\n" +
            "    print('script got', e)\n");
        // ResultSet = 1 reads data set 1, where node 4 holds 0.0015. Setting ResultTimeFrequency =
        // 2.0 instead selects the set at time 2.0.
        Assert.Contains("set [0.0015]", output);
        Assert.Contains("time 0.0030", output);
        // Of the results CreateSolutionResultSets returns, the last two are at times 1.0 and 2.0,
        // where node 3 reads 0.0010 and 0.0020.
        Assert.Contains("sets [(1.0, '0.0010'), (2.0, '0.0020')]", output);
        // The modal environment's Mode 2 selects data set 2.
        Assert.Contains("modal [-0.5]", output);
        // With no set chosen, the static result reads data set 2. A missing expression shows up
        // three ways: the post-processor message, status code 1 from Calculate, and an exception
        // raised into the script.
        Assert.Contains("Message: Expression 'NOPE' not found in data set 2 of static.res", output);
        Assert.Contains("The result has not been correctly obtained.  Status Code: 1", output);
        Assert.Contains("script got Result could not be obtained.  Check expression format and validity of the result", output);
    }

    [Fact]
    public void ResultOptionsAreAcceptedOrRefusedWithTheirError()
    {
        string output = new Sample().Run(Static +
            "u = st.CreateSolutionResult('Displacement', 'UX', 'Distance')\n" +
            "for cs in ('Global', 'Solution', 'Turned'):\n" +
            "    u.CoordinateSystem = cs\n" +
            "    print('cs', u.CoordinateSystem, list(u.NodalValues(3)))\n" +
            "u.ShellFaceResultDisplay = 'middle'\n" +
            "u.IntegrationMethod = 'Elemental Mean'\n" +
            "u.SetUnitsSystem('nmm', 'degrees', 'kelvin')\n" +
            "print('options', u.ShellFaceResultDisplay, u.IntegrationMethod, list(u.NodalValues(3)))\n" +
            "for bad in (\"u.CoordinateSystem = 'Nowhere'\", \"u.ShellFaceResultDisplay = 'Side'\", \"u.IntegrationMethod = 'Sum'\", \"u.SetUnitsSystem('', 'degrees', 'kelvin')\", \"u.ResultType = 'Colour'\"):\n" +
            "    try:\n" +
            "        exec(bad)\n" +
            "    except Exception as e:\n" +
            "        print('refused', e)\n");
        Assert.Contains("cs Global [0.002]", output);
        Assert.Contains("cs Solution [0.002]", output);
        Assert.Contains("cs Turned [0.002]", output);
        Assert.Contains("options Middle Elemental Mean [0.002]", output);
        // Each refused option raises an exception whose message names the rejected value; even an
        // empty unit system name is refused.
        Assert.Contains("refused Invalid coordinate system name: Nowhere", output);
        Assert.Contains("refused Invalid ShellfaceResultDisplay description: Side.", output);
        Assert.Contains("refused Invalid integration option: Sum.", output);
        Assert.Contains("refused Provided unit system is not valid: .", output);
        Assert.Contains("refused Provided result type units is not valid: Colour.", output);
    }

    [Fact]
    public void ClearingAndUnInitWithAPostProcessorSucceed()
    {
        Sample sample = new Sample();
        // The script reads node 2 of UX through the first solution; its printed value must turn up
        // in the log after UnInit.
        File.WriteAllText(sample.In("read.py"),
            "r = DesignAssessment.SolutionSelections()[0].Solutions()[0].CreateSolutionResult('U', 'UX', 'Distance')\n" +
            "print('value', list(r.NodalValues(2)))\n");
        using (AssemblyMesh mesh = new AssemblyMesh(sample.In("sample.mesh")))
        {
            IController controller = new Controller();
            Assert.Equal(1, controller.Init(sample.In("sample.caerep"), mesh, new PmAssembly(mesh), sample.In("script.log"), "Solve"));
            // Assigning a second post controller over the first is expected to work without a
            // clear in between.
            controller.AssignWBPostController(new WBPostController(sample.Dir));
            controller.AssignWBPostController(new WBPostController(sample.Dir));
            // Each Controller call here is expected to return 1, with PrimeScript run before
            // RunScript.
            Assert.Equal(1, controller.PrimeScript());
            Assert.Equal(1, controller.RunScript(sample.In("read.py")));
            // Clearing and reassigning the post controller after the run must still leave UnInit
            // returning 1.
            controller.ClearWBPostController();
            controller.AssignWBPostController(new WBPostController(sample.Dir));
            Assert.Equal(1, controller.UnInit());
        }
        // The script's print output is expected in script.log, the log path that was passed to
        // Init.
        Assert.Contains("value [0.001]", File.ReadAllText(sample.In("script.log")));
    }
}

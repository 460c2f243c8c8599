/*
 * Drives the design-assessment scripting surface through Sample. Each test runs a Python script
 * with Run, sometimes after Edit replaces one string with another in the sample's inputs, and
 * checks the printed output or log with xUnit asserts. The first two tests chain runs on one
 * Sample. They write DA results in one run and expect them back in a later Evaluate only when the
 * state reads Solved and both script-modified flags read false. The rest check solution data,
 * lookup by name, helper paths, log levels, deprecation notices, value-set comparison and a text
 * value's save and resume.
 */
using System.IO;
using Ans.Simulation.DesignAssessmentAssembly;
using Xunit;

/// <summary>Issue: DA results saved and resumed, solutions, attributes, helper, log levels.</summary>
public class ModelTests
{
    /// <summary>
    /// Writes one elemental value for element 2 in 'Element life', three nodal values for node 3 in
    /// 'Nodal damage' and one element-nodal value keyed by ids 2 and 3 in 'Corner stress'. The
    /// SetElementNodalValues call on the elemental set is expected to be refused with a logged
    /// message, while the other writes stand.
    /// </summary>
    private const string WriteResults =
        "s = da.DAResults('Element life')[0].CreateDAResultSet()\n" +
        "s.SetElementalValues(2, Array[Double]([6.5]))\n" +
        "s.SetElementNodalValues(3, 3, Array[Double]([1.0]))\n" +
        "da.DAResults('Nodal damage')[0].CreateDAResultSet().SetNodalValues(3, Array[Double]([0.25, 0.5, 0.75]))\n" +
        "da.DAResults('Corner stress')[0].CreateDAResultSet().SetElementNodalValues(2, 3, Array[Double]([7.25]))\n";

    /// <summary>
    /// Prints the set count of 'Element life' and the values held in the first set of each of the
    /// three results. A single 'read' line therefore shows whether all three writes, or their
    /// resumed copies, are present.
    /// </summary>
    private const string ReadResults =
        "el = da.DAResults('Element life')[0]\n" +
        "print('read', el.DAResultSetCount, list(el.DAResultSets()[0].GetElementalValues(2)), list(da.DAResults('Nodal damage')[0].DAResultSets()[0].GetNodalValues(3)), list(da.DAResults('Corner stress')[0].DAResultSets()[0].GetElementNodalValues(2, 3)))\n";

    [Fact]
    public void DAResultsAreSavedAndResumedOnAnUnchangedEvaluate()
    {
        Sample sample = new Sample();
        // Writing and then reading in one script checks both paths before anything is saved.
        // 'Element life' got one CreateDAResultSet call, so its set count reads 1 even though one
        // write to it was refused.
        string solve = sample.Run(WriteResults + ReadResults);
        Assert.Contains("Can not add element-nodal results to non-element-nodal result. This DAResult is of 'Elemental' type.", solve);
        Assert.Contains("read 1 [6.5] [0.25, 0.5, 0.75] [7.25]", solve);
        // The solve is expected to leave file.da behind. The Evaluate run below must read the same
        // values back without writing them again.
        Assert.True(File.Exists(sample.In("file.da")));

        // Marking both scripts unmodified and the state Solved is what lets the Evaluate run
        // resume results. The next test shows that a modified Evaluate script, or a Solve run,
        // gets nothing back.
        sample.Edit("<SolveScriptModified>true", "<SolveScriptModified>false")
              .Edit("<EvaluateScriptModified>true", "<EvaluateScriptModified>false")
              .Edit("<State>NotSolved</State>", "<State>Solved</State>");
        // ReadResults runs first, so the resumed values print before any write is tried. The same
        // SetElementalValues call is then made twice on a set that is already fully solved.
        string evaluate = sample.Run(ReadResults +
            "s = el.DAResultSets()[0]\n" +
            "s.SetElementalValues(2, Array[Double]([9.0]))\n" +
            "s.SetElementalValues(2, Array[Double]([9.0]))\n" +
            "print('after', list(s.GetElementalValues(2)))\n", "Evaluate");
        Assert.Contains("read 1 [6.5] [0.25, 0.5, 0.75] [7.25]", evaluate);
        // Both writes are refused, so element 2 keeps 6.5 rather than 9.0.
        Assert.Contains("after [6.5]", evaluate);
        // The refusal message is expected only once, although the write is tried twice.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(evaluate, "as it is a fully solved result"));
    }

    [Fact]
    public void ResultsAreNotResumedWhenAScriptChangedOrOnSolve()
    {
        Sample sample = new Sample();
        sample.Run(WriteResults);
        sample.Edit("<State>NotSolved</State>", "<State>Solved</State>")
              .Edit("<SolveScriptModified>true", "<SolveScriptModified>false");
        // EvaluateScriptModified is still true: nothing is resumed.
        Assert.Contains("sets 0", sample.Run("print('sets', da.DAResults('Element life')[0].DAResultSetCount)\n", "Evaluate"));
        // With every flag now cleared, a Solve run still starts with no result sets, so resuming
        // is limited to Evaluate.
        sample.Edit("<EvaluateScriptModified>true", "<EvaluateScriptModified>false");
        Assert.Contains("sets 0", sample.Run("print('sets', da.DAResults('Element life')[0].DAResultSetCount)\n", "Solve"));
    }

    [Fact]
    public void SolutionDataComesFromTheEnvironments()
    {
        // The first SolutionSelection holds two solutions, unpacked here as a static one and a
        // modal one. The asserts fix what each property must give, including the step, substep and
        // time-point lists of the static solution.
        string output = new Sample().Run(
            "sel = da.SolutionSelections()[0]\n" +
            "st, mo = sel.Solutions()\n" +
            "print('static', st.Id, st.Type, st.Units, st.ResultFilePath, st.Time, st.StepStartTime, st.StepEndTime, list(st.Steps()), list(st.Substeps()), list(st.TimePoints()), st.Coefficient, st.MultipleSets)\n" +
            "print('modal', mo.Id, mo.Type, mo.ResultFilePath, mo.Time, mo.StepMinFrequency, mo.Frequency, mo.Mode, mo.Steps())\n" +
            "print('data', list(st.AdditionalSolutionData()), st.AdditionalSolutionDataByColumn(3), mo.AdditionalSolutionDataByColumn(1))\n" +
            "print('column0', repr(st.AdditionalSolutionDataByColumn(0)))\n" +
            "print('rows', sel.SolutionByRow(1).Id, sel.SolutionByRow(2).Id)\n");
        Assert.Contains("static 1 Static Structural MKS static.res 2.0 0.0 2.0 [1, 2] [3, 4] [1.0, 2.0] 1.0 True", output);
        Assert.Contains("modal 2 Modal modal.res 0.0 5.0 50.0 2 None", output);
        // Column 3 of the static data is 'wind', the third entry of the printed list, so columns
        // count from 1. The modal solution's column 1 is 'free'.
        Assert.Contains("data ['dead load', 'live load', 'wind'] wind free", output);
        // Column 0 falls below the one-based minimum: it logs this message, yet still returns an
        // empty string rather than None, as the next assert shows.
        Assert.Contains("The Addition Solution Data Column specified is not valid, this must be a minimum of 1.", output);
        Assert.Contains("column0 ''", output);
        // Rows are one-based as well: row 1 is the solution with Id 1 and row 2 the one with Id 2.
        Assert.Contains("rows 1 2", output);
    }

    [Fact]
    public void AttributeGroupsAndResultsAreFoundByNameAndType()
    {
        // The name 'weld SETTINGS' finds the group whose TreeName is 'Weld settings', so names are
        // matched without regard to case. With two arguments, the lookup matches against type
        // fields such as XmlType 'Material'.
        string output = new Sample().Run(
            "da.OutputLevel('info')\n" +
            "g = da.AttributeGroups('weld SETTINGS')[0]\n" +
            "print('group', g.TreeName, g.XmlType, g.XmlSubType, [a.AttributeName for a in g.Attributes()])\n" +
            "f, c, w = g.Attributes()\n" +
            "print('values', f.ValueAsDouble, f.DisplayUnits, c.ValueAsInt, c.ValueAsString, w.ValueAsString, w.ValueAsDouble)\n" +
            "print('bytype', [x.TreeName for x in da.AttributeGroups('Material', 'Steel')])\n" +
            "print('missing', da.AttributeGroups('none'), da.DAResults('none'))\n" +
            "r = da.DAResults('Fatigue', 'Damage')[0]\n" +
            "print('result', r.TreeName, r.DisplayType, r.DisplayStyle, r.AttributeCount)\n" +
            "e = da.DAResults('Element life')[0]\n" +
            "print('resattr', e.Attribute('Safety factor').ValueAsDouble)\n");
        Assert.Contains("group Weld settings Fatigue Weld ['Factor', 'Cycles', 'Weld line']", output);
        // A text attribute read as a double gives 0.0 rather than failing. The integer attribute
        // reads the same whether taken as an int or as a string.
        Assert.Contains("values 1.5 Stress 1000 1000 toe 0.0", output);
        Assert.Contains("bytype ['Material data']", output);
        // These messages appear only because the script raised the output level to 'info' first;
        // an unknown name gives None, not an empty list.
        Assert.Contains("No Attribute Groups were found with the specified Name.", output);
        Assert.Contains("No DAResults were found with the specified Name.", output);
        Assert.Contains("missing None None", output);
        Assert.Contains("result Nodal damage Nodal Vector 0", output);
        Assert.Contains("resattr 2.0", output);
    }

    [Fact]
    public void HelperPathsAndSolverOutputFile()
    {
        Sample sample = new Sample();
        // other.out is written beside the sample's files so that ReplaceSolverOutputFile has an
        // existing file to take its content from.
        File.WriteAllText(sample.In("other.out"), "replacement\n");
        string output = sample.Run(
            "from System.IO import File\n" +
            "h = da.Helper\n" +
            "print('paths', h.GeometryPath, h.ResultPath, h.SystemDirectory, h.UserFilesDirectory, h.SolverOutputFilePath == h.SystemDirectory)\n" +
            "h.AppendToSolverOutputFile('first')\n" +
            "print('appended', list(File.ReadAllLines(h.SolverOutputFilePath)))\n" +
            "h.ClearSolverOutputFile()\n" +
            "print('cleared', repr(File.ReadAllText(h.SolverOutputFilePath)))\n" +
            "h.ReplaceSolverOutputFile(h.SolverOutputFilePath.replace('solve.out', 'other.out'))\n" +
            "print('replaced', list(File.ReadAllLines(h.SolverOutputFilePath)))\n" +
            "h.ReplaceSolverOutputFile('missing.out')\n");
        // SolverOutputFilePath is expected to differ from SystemDirectory, and GeometryPath and
        // ResultPath are expected to read as relative paths.
        Assert.Contains("paths geometry/bracket.agdb sample_files/dp0/SYS/MECH sample_files/dp0/SYS/MECH sample_files/user_files False", output);
        // A fixed header line is expected ahead of the appended 'first'.
        Assert.Contains("appended ['Design Assessment log file for external solve process.  This may be overwritten.', 'first']", output);
        Assert.Contains("cleared ''", output);
        Assert.Contains("replaced ['replacement']", output);
        // A missing replacement file is logged with its path exactly as it was passed in.
        Assert.Contains("File location does not exist when replacing Solver Output file: missing.out", output);
    }

    [Fact]
    public void OutputLevelAndDeprecatedWarningsChangeTheLog()
    {
        string output = new Sample().Run(
            "print('a', da.DAResults('none'))\n" +
            "da.OutputLevel('INFO')\n" +
            "print('b', da.DAResults('none'))\n" +
            "da.OutputLevel('error')\n" +
            "print('c', mesh.NodeById(99))\n" +
            "da.OutputLevel('loud')\n" +
            "print('d', da.NoOfResultGroups(), da.NoOfResultGroups())\n" +
            "da.OutputDeprecatedWarnings(True)\n" +
            "print('e', da.NoOfResultGroups())\n" +
            "da.OutputDeprecatedWarnings(False)\n" +
            "print('f', da.NoOfAttributeGroups())\n");
        string log = output;
        // Level 2 information shows only once the level is "info"; "error" hides warnings.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "No DAResults were found with the specified Name."));
        Assert.Contains("**** Output Level is now set to report Errors Only! ****", log);
        Assert.DoesNotContain("No DANodes were found", log);
        // The invalid level 'loud' is itself reported as a warning, so under 'error' its message
        // is hidden too.
        Assert.DoesNotContain("Invalid warning level specified : loud", log);
        // The summary notice is given once, full notices only after OutputDeprecatedWarnings(True).
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "Deprecated Design Assessment API has been detected"));
        // NoOfResultGroups is called three times, but its full notice is expected once: from the
        // call made while OutputDeprecatedWarnings was True. NoOfAttributeGroups, called after the
        // flag is reset to False, gets no notice at all.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "DEPRECATED FUNCTION: DesignAssessment::NoOfResultGroups"));
        Assert.DoesNotContain("DesignAssessment::NoOfAttributeGroups", log);
        // Deprecated calls still return their counts: 3 result groups and 2 attribute groups.
        Assert.Contains("d 3 3", log);
        Assert.Contains("e 3", log);
        Assert.Contains("f 2", log);
    }

    [Fact]
    public void AComponentOfANewElementAndSetsWithOtherElementsCompareRightly()
    {
        // Changing the DisplayStyle that follows the Elemental DisplayType from Scalar to Vector
        // makes 'Element life' a three-component result.
        string output = new Sample()
            .Edit("<DisplayType>Elemental</DisplayType><DisplayStyle>Scalar</DisplayStyle>", "<DisplayType>Elemental</DisplayType><DisplayStyle>Vector</DisplayStyle>")
            .Run(
                "life = da.DAResults('Element life')[0]\n" +
                "a = life.CreateDAResultSet()\n" +
                "b = life.CreateDAResultSet()\n" +
                "a.getElementalValueStruct(1, 2).setValue(5.0)\n" +
                "b.SetElementalValues(2, Array[Double]([0.0, 5.0, 0.0]))\n" +
                "print('component', list(a.GetElementalValues(1)), 'equal', a.Equals(b))\n");
        // Set a holds element 1 with only component 2 set, which reads back as the middle of three
        // values: components count from 1 and unset ones read 0.0. Set b holds the same three
        // values for element 2, and the two sets must not compare equal.
        Assert.Contains("component [0.0, 5.0, 0.0] equal False", output);
    }

    [Fact]
    public void ASolutionWithoutAdditionalDataIsSaved()
    {
        // Emptying ModalLoadCase leaves the modal solution with no additional data, and Save is
        // still expected to return 1 for it.
        string output = new Sample().Edit("<ModalLoadCase>free</ModalLoadCase>", "<ModalLoadCase></ModalLoadCase>").Run(
            "from System.IO import MemoryStream, BinaryWriter\n" +
            "mo = da.SolutionSelections()[0].Solutions()[1]\n" +
            "print('saved', mo.AdditionalSolutionDataCount, mo.Save(BinaryWriter(MemoryStream())))\n");
        Assert.Contains("saved 0 1", output);
    }

    [Fact]
    public void ATextValueIsResumedAsText()
    {
        // This round trip uses a bare stream rather than a Sample: a saved string value must come
        // back through ValueString.
        ValueStructureClass saved = new ValueStructureClass();
        saved.setValue("weld toe");
        MemoryStream stream = new MemoryStream();
        saved.Save(new BinaryWriter(stream));
        // The writes leave the MemoryStream positioned at its end. Rewinding it lets Resume read
        // from the first byte written.
        stream.Position = 0;
        ValueStructureClass resumed = new ValueStructureClass();
        resumed.Resume(new BinaryReader(stream));
        Assert.Equal("weld toe", resumed.ValueString);
    }
}

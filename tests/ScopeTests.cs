/*
 * Checks, through Python scripts run on a fresh Sample copy, that named selections, attribute
 * selections and shell thicknesses from the sample's CAE file reach the script model. Each test
 * builds its own Sample, may rewrite snippets of sample.caerep with Edit before running, and
 * asserts on substrings of the combined printed output and log. The expected values come from the
 * sample's node and element ids, so a change to the sample files can affect several tests at once.
 */
using Xunit;

/// <summary>Issue: named selections, attribute scopes and shell thickness from the CAE database.</summary>
public class ScopeTests
{
    [Fact]
    public void NamedSelectionsGiveTheirNodesAndElements()
    {
        // The two named selections unpack in order: first the Left shells, then the Right edge.
        string output = new Sample().Run(
            "left, right = da.NamedSelections()\n" +
            "print('types', left.TreeName, left.DisplayType('Nodal'), left.DisplayType('Elemental'), right.TreeName, right.DisplayType('Elemental'), right.DisplayType('Nodal'))\n" +
            "print('left', left.SelectedElementCount, [e.Id for e in left.Elements()], sorted([n.Id for n in left.Nodes()]))\n" +
            "print('right', right.SelectedNodeCount, [n.Id for n in right.Nodes()], [e.Id for e in right.Elements()])\n");
        // Without selected nodes a nodal request falls back to elemental, and the other way round.
        Assert.Contains("types Left shells Elemental Elemental Right edge Nodal Nodal", output);
        // Elements 1 and 2 carry nodes 1, 2, 3, 8, 9 and 10 between them; the node ids are sorted
        // so the assertion does not depend on the order Nodes returns them.
        Assert.Contains("left 2 [1, 2] [1, 2, 3, 8, 9, 10]", output);
        // Right selects nodes 7 and 14, and its elemental view gives element 6, whose nodes 6, 7,
        // 14 and 13 include both.
        Assert.Contains("right 2 [7, 14] [6]", output);
    }

    [Fact]
    public void AttributesWithGeometryGiveTheirSelection()
    {
        // The output level is raised to info before the unscoped query, and the no-selection
        // message asserted below is expected at that level.
        string output = new Sample().Run(
            "da.OutputLevel('info')\n" +
            "g = da.AttributeGroups('Weld settings')[0]\n" +
            "w = g.Attribute('Weld line')\n" +
            "print('scoped', w.SelectedElementCount, [e.Id for e in w.SelectedElements()], sorted([n.Id for n in w.SelectedNodes()]))\n" +
            "f = g.Attribute('Factor')\n" +
            "print('unscoped', f.SelectedElements(), f.SelectedNodes())\n");
        // The weld line attribute resolves to the same geometry as the Left selection.
        Assert.Contains("scoped 2 [1, 2] [1, 2, 3, 8, 9, 10]", output);
        Assert.Contains("This Attribute has no Geometry Selection.", output);
        // An attribute without geometry returns None from both queries, not an empty list.
        Assert.Contains("unscoped None None", output);
    }

    [Fact]
    public void ShellThicknessComesFromTheBodyOrItsOverride()
    {
        // Each printed line holds the element thickness followed by one thickness per node of that
        // element.
        string output = new Sample().Run(
            "for i in range(1, 7):\n" +
            "    e = mesh.ElementById(i)\n" +
            "    print('thk', i, '%.6f' % e.ElementThickness, ' '.join(['%.6f' % e.ElementThicknessAtNode(n) for n in e.NodeIds()]))\n");
        Assert.Contains("thk 1 0.002000 0.002000 0.002000 0.002000 0.002000", output); // body
        Assert.Contains("thk 2 0.003000 0.003000 0.003000 0.003000 0.003000", output); // constant
        // In each expected line the element value is the mean of the node values, for example
        // (0.003 + 0.004 + 0.004 + 0.003) / 4 = 0.0035.
        Assert.Contains("thk 3 0.003500 0.003000 0.004000 0.004000 0.003000", output); // table over x
        Assert.Contains("thk 4 0.004500 0.005000 0.004000 0.004000 0.005000", output); // table over local y
        Assert.Contains("thk 5 0.010000 0.009000 0.011000 0.011000 0.009000", output); // function of x
        Assert.Contains("thk 6 0.005000 0.004000 0.006000 0.006000 0.004000", output); // imported per node
    }

    [Fact]
    public void ATableThicknessIsClampedToItsRangeAndACylindricalAngleIsPositive()
    {
        // Coordinate system 12 becomes cylindrical, the table over -0.3 to 0.3 becomes one over 0
        // to 360 degrees running from 0.001 to 0.0046, and the other table now starts at 0.35;
        // Edit fails the test if a snippet is missing.
        Sample sample = new Sample()
            .Edit("<Type>Cartesian</Type><SolverCoordNumber>12", "<Type>Cylindrical</Type><SolverCoordNumber>12")
            .Edit("<IndependentValues>-0.3,0.3</IndependentValues><Values>0.002,0.008</Values>", "<IndependentValues>0,360</IndependentValues><Values>0.001,0.0046</Values>")
            .Edit("<IndependentValues>0,0.6</IndependentValues>", "<IndependentValues>0.35,0.6</IndependentValues>");
        // Interpolating linearly, 270 degrees gives 0.001 + 0.0036 × 270/360 = 0.0037 and 315
        // gives 0.00415; read as negative angles, both would fall below the table and take 0.001.
        string output = sample.Run(
            "for i in (3, 4):\n" +
            "    e = mesh.ElementById(i)\n" +
            "    print('thk', i, ' '.join(['%.6f' % e.ElementThicknessAtNode(n) for n in e.NodeIds()]))\n");
        // x below 0.35 takes the first value.
        Assert.Contains("thk 3 0.001000 0.001000 0.001000 0.001000", output);
        // Nodes 5 and 12 lie at -90 and -45 degrees in the turned system, read as 270 and 315.
        Assert.Contains("thk 4 0.001000 0.003700 0.004150 0.001000", output);
    }

    [Fact]
    public void AnOverrideWithoutReferenceDataOrANodeValueFallsBack()
    {
        // Scoping 800 becomes 899, and node 13 is dropped with its value from the imported
        // per-node thickness, which sets up both fallback cases.
        Sample sample = new Sample()
            .Edit("<Scoping>800</Scoping>", "<Scoping>899</Scoping>")
            .Edit("<NodeIds>6,7,14,13</NodeIds><Values>0.004,0.006,0.006,0.004</Values>", "<NodeIds>6,7,14</NodeIds><Values>0.004,0.006,0.006</Values>");
        string output = sample.Run(
            "print('thk 2', '%.6f' % mesh.ElementById(2).ElementThickness)\n" +
            "e = mesh.ElementById(6)\n" +
            "print('thk 6', '%.6f' % e.ElementThickness, ' '.join(['%.6f' % e.ElementThicknessAtNode(n) for n in e.NodeIds()]))\n");
        // Init still succeeds when a scoping cannot be resolved.
        Assert.Contains("Init: 1", output);
        // Scoping 899 is not in the reference data: element 2 keeps its body's thickness.
        Assert.Contains("thk 2 0.002000", output);
        // Node 13 has no imported value; the other nodes keep theirs.
        Assert.Contains("Error retrieving External Data Shell Thickness.", output);
        // The missing node reads zero, and it is counted in the mean: (0.004 + 0.006 + 0.006 + 0)
        // / 4 = 0.004.
        Assert.Contains("thk 6 0.004000 0.004000 0.006000 0.006000 0.000000", output);
    }
}

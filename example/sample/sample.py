# Sample Design Assessment script (Python 3).
from System import Array, Int32
da = DesignAssessment
mesh = da.MeshData
print("Project:", da.ProjectTitle, "Units:", da.Units, "AWPROOT set:", AWPROOT is not None)
print("Nodes:", mesh.NodeCount, "Elements:", mesh.ElementCount)
n2 = mesh.NodeById(2)
print("Node 2 at", n2.X, n2.Y, n2.Z, "connected to", list(n2.ConnectedElementIds()))
print("Node 2 elements:", [e.Id for e in n2.ConnectedElements()])
e1 = mesh.ElementById(1)
print("Element 1:", e1.Description, list(e1.NodeIds()), [n.Id for n in e1.Nodes()])
print("Unknown node:", mesh.NodeById(999))
print("Bodies:", [b.getID() for b in mesh.GetBodies()])
beam = mesh.ElementById(7)
print("Beam:", beam.Description, "orientation node:", mesh.NodeById(list(beam.NodeIds())[-1]).IsOrientationNode)
section = beam.CrossSectionData
print("Beam section present:", section is not None)
print("By ids:", [n.Id for n in mesh.NodesByIds(Array[Int32]([1, 15]))], [e.Id for e in mesh.ElementsByIds(Array[Int32]([2, 8]))])
print("All:", len(mesh.Nodes()), len(mesh.Elements()))

# Solutions of the two environments.
from System import Double
sel = da.SolutionSelections()[0]
for s in sel.Solutions():
    print("Solution", s.Id, s.Type, s.Units, s.ResultFilePath, "time", s.StepEndTime, "frequency", s.Frequency, "data", s.AdditionalSolutionDataByColumn(1))

# Attribute groups and attributes.
for g in da.AttributeGroups():
    print("Group", g.TreeName, g.XmlType, g.XmlSubType, [(a.AttributeName, a.ValueAsString, a.DisplayUnits) for a in g.Attributes()])

# Helper paths and the solver output file.
h = da.Helper
print("Helper", h.GeometryPath, h.SystemDirectory, h.UserFilesDirectory)
h.AppendToSolverOutputFile("Sample script ran.")

# DA results: on a solve, fill one result set of each; on an evaluation of solved results, read them back.
life = da.DAResults("Element life")[0]
if life.IsUpToDate:
    print("Resumed life", list(life.DAResultSets()[0].GetElementalValues(1)))
    print("Resumed damage", list(da.DAResults("Nodal damage")[0].DAResultSets()[0].GetNodalValues(1)))
else:
    life_set = life.CreateDAResultSet()
    damage_set = da.DAResults("Nodal damage")[0].CreateDAResultSet()
    corner_set = da.DAResults("Corner stress")[0].CreateDAResultSet()
    for e in mesh.Elements():
        life_set.SetElementalValues(e.Id, Array[Double]([1000.0 * e.Id]))
        for n in e.NodeIds():
            corner_set.SetElementNodalValues(e.Id, n, Array[Double]([e.Id + n / 100.0]))
    for n in mesh.Nodes():
        damage_set.SetNodalValues(n.Id, Array[Double]([n.X, n.Y, n.Z]))
    print("Filled", life_set.GetElementalValues(1)[0], list(damage_set.GetNodalValues(2)))

# Named selections, scoped attributes and shell thickness.
for ns in da.NamedSelections():
    print("Named selection", ns.TreeName, "nodes", [n.Id for n in ns.Nodes()], "elements", [e.Id for e in ns.Elements()])
weld = da.AttributeGroups("Weld settings")[0].Attribute("Weld line")
print("Weld line elements", [e.Id for e in weld.SelectedElements()])
for e in mesh.Elements():
    if e.Description == "Quadrilateral,Shell":
        print("Shell", e.Id, "thickness %.4f" % e.ElementThickness, "at first node %.4f" % e.ElementThicknessAtNode(e.NodeIds()[0]))

# Solution results through the post-processor.
static, modal = sel.Solutions()
ux = static.CreateSolutionResult("Displacement", "UX", "Distance")
print("UX", ux.DisplayType, ux.DisplayStyle, "sets", ux.GetNumDataSets(), "node 3", list(ux.NodalValues(3)))
seqv = static.CreateSolutionResult("Equivalent stress", "SEQV", "Stress")
print("SEQV element 1", list(seqv.ElementalValues(1)))
ux.ResultSet = 1
print("UX of set 1 at node 3", list(ux.NodalValues(3)))
print("Modal UZ at node 7", list(modal.CreateSolutionResult("Mode shape", "UZ", "Distance").NodalValues(7)))

# The solver, through the host (a stand-in here: it writes the output from the input).
from System.IO import File, Path
work = Path.GetDirectoryName(h.SolverOutputFilePath)
File.WriteAllLines(Path.Combine(work, "check.inp"), Array[str](["/PREP7", "/SOLU", "SOLVE"]))
h.RunMAPDL(Path.Combine(work, "check.inp"), Path.Combine(work, "check.out"), "-b")
print("Solver output", list(File.ReadAllLines(Path.Combine(work, "check.out"))))
h.RunMAPDL(Path.Combine(work, "missing.inp"), Path.Combine(work, "missing.out"), "-b")
print("Script went on after the failed run")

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

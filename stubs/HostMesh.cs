// Stand-in for the host program's mesh and part manager (not the host's own code). It loads a
// plain-text mesh file and answers the mesh queries in the host's pointer protocol: every out slot
// gets the address of memory this object owns and keeps alive until it is disposed.
//
// Mesh file, one record a line ('#' starts a comment):
//   unit <code>                                   geometry length unit (IPmAssembly.LengthUnit)
//   node <id> <x> <y> <z> [<topology ids, comma-separated>]
//   element <id> <type 0..32> <body> <part> <topology id> <node id> <node id> ...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Ansys.Common.Interop.DSPartMgr;
using Ansys.Common.Interop.idlDSLibrary;

namespace Ansys.Common.Interop.idlDSLibrary
{
    [StructLayout(LayoutKind.Sequential)]
    public struct _sNode { public double x; public double y; public double z; }

    [StructLayout(LayoutKind.Sequential)]
    public struct _sTopologyList { public int iNumTopos; public IntPtr psTopos; }

    [StructLayout(LayoutKind.Sequential)]
    public struct _sElement { public IntPtr piNodes; }

    [StructLayout(LayoutKind.Sequential)]
    public struct DSRefData { public uint m_id; public uint m_type; }
}

namespace Ansys.Common.Interop.DSPartMgr
{
    public interface IPmPartColl { }

    public interface IPmAssembly
    {
        int LengthUnit { get; }
        IPmPartColl get_Parts(int flags);
    }

    /// <summary>The part manager's view of the mesh file: its length unit and its parts.</summary>
    public class PmAssembly : IPmAssembly, IPmPartColl
    {
        private readonly Ansys.Common.Interop.AnsStdObjects.AssemblyMesh _Mesh;
        public PmAssembly(Ansys.Common.Interop.AnsStdObjects.AssemblyMesh mesh) { _Mesh = mesh; }
        public int LengthUnit { get { return _Mesh.LengthUnit; } }
        public IPmPartColl get_Parts(int flags) { return this; }
    }
}

namespace Ansys.Common.Interop.AnsStdObjects
{
    public interface IAssemblyMesh { IPartMesh GetPart(int partId, int flags); }
    public interface IPartMesh { IBodyMesh GetBody(int bodyId, int flags); }
    public interface IBodyMesh { int NumNodesEZ { get; } }

    public interface IMeshQuery
    {
        int GetNumElements(uint refType, uint part, uint body, int elementType);
        void GetNodes(uint refType, uint part, uint body, ref int count, IntPtr coordinateSlot, IntPtr unusedSlot, IntPtr idSlot);
        void GetNodeEZ(int id, ref _sNode node, ref _sTopologyList topologies);
        void GetElements(uint refType, uint part, uint body, int elementType, ref int count, ref int nodesPerElement, IntPtr elementSlot, IntPtr unusedSlot, IntPtr idSlot);
        void GetElement(int id, int part, int body, int flags, int elementType, ref int nodeCount, ref _sElement element, ref DSRefData reference);
        void GetElementsAttachedToNodeEZ(int id, ref int count, IntPtr slot);
    }

    /// <summary>Reads a plain-text record file: '#' starts a comment, fields are split on blanks.</summary>
    public static class TextRecords
    {
        public static void Read(string path, Action<string[]> record)
        {
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Split('#')[0].Trim();
                if (line == "") continue;
                try { record(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); }
                catch (Exception e) { throw new InvalidDataException(path + " line " + lineNo + ": " + e.Message, e); }
            }
        }
    }

    public class MeshNode { public int Id; public double X, Y, Z; public int[] Topologies; }
    public class MeshElement { public int Id, Type, Body, Part; public uint Topology; public int[] Nodes; }

    /// <summary>The whole mesh of the mesh file, answering the queries of every part and body.</summary>
    public class AssemblyMesh : IAssemblyMesh, IMeshQuery, IDisposable
    {
        public int LengthUnit;
        public readonly Dictionary<int, MeshNode> Nodes = new Dictionary<int, MeshNode>();
        public readonly List<MeshElement> Elements = new List<MeshElement>();
        private readonly List<IntPtr> _Blocks = new List<IntPtr>();
        private readonly Dictionary<(uint, uint, int), IntPtr> _ElementBlocks = new Dictionary<(uint, uint, int), IntPtr>();

        public AssemblyMesh(string path)
        {
            TextRecords.Read(path, f =>
            {
                if (f[0] == "unit")
                    LengthUnit = int.Parse(f[1]);
                else if (f[0] == "node")
                    Nodes.Add(int.Parse(f[1]), new MeshNode
                    {
                        Id = int.Parse(f[1]), X = Number(f[2]), Y = Number(f[3]), Z = Number(f[4]),
                        Topologies = f.Length > 5 ? f[5].Split(',').Select(int.Parse).ToArray() : new int[0]
                    });
                else if (f[0] == "element")
                    Elements.Add(new MeshElement
                    {
                        Id = int.Parse(f[1]), Type = int.Parse(f[2]), Body = int.Parse(f[3]), Part = int.Parse(f[4]),
                        Topology = uint.Parse(f[5]), Nodes = f.Skip(6).Select(int.Parse).ToArray()
                    });
                else
                    throw new FormatException("unknown record '" + f[0] + "'");
            });
        }

        private static double Number(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }

        internal IEnumerable<MeshElement> BodyElements(uint part, uint body)
        {
            return Elements.Where(e => e.Part == part && e.Body == body);
        }

        internal int[] BodyNodes(uint part, uint body)
        {
            return BodyElements(part, body).SelectMany(e => e.Nodes).Distinct().ToArray();
        }

        /// <summary>Copies the values into memory this mesh keeps alive and returns its address.</summary>
        private IntPtr Keep(int[] values)
        {
            IntPtr block = Marshal.AllocHGlobal(Math.Max(1, values.Length) * sizeof(int));
            Marshal.Copy(values, 0, block, values.Length);
            _Blocks.Add(block);
            return block;
        }

        private IntPtr Keep(double[] values)
        {
            IntPtr block = Marshal.AllocHGlobal(Math.Max(1, values.Length) * sizeof(double));
            Marshal.Copy(values, 0, block, values.Length);
            _Blocks.Add(block);
            return block;
        }

        public IPartMesh GetPart(int partId, int flags) { return new PartMesh(this, (uint)partId); }

        public int GetNumElements(uint refType, uint part, uint body, int elementType)
        {
            return BodyElements(part, body).Count(e => elementType < 0 || e.Type == elementType);
        }

        public void GetNodes(uint refType, uint part, uint body, ref int count, IntPtr coordinateSlot, IntPtr unusedSlot, IntPtr idSlot)
        {
            int[] ids = BodyNodes(part, body);
            count = ids.Length;
            Marshal.WriteIntPtr(coordinateSlot, Keep(ids.SelectMany(id => new[] { Nodes[id].X, Nodes[id].Y, Nodes[id].Z }).ToArray()));
            Marshal.WriteIntPtr(idSlot, Keep(ids));
        }

        public void GetNodeEZ(int id, ref _sNode node, ref _sTopologyList topologies)
        {
            MeshNode n = Nodes[id];
            node.x = n.X; node.y = n.Y; node.z = n.Z;
            topologies.iNumTopos = n.Topologies.Length;
            topologies.psTopos = Keep(n.Topologies);
        }

        public void GetElements(uint refType, uint part, uint body, int elementType, ref int count, ref int nodesPerElement, IntPtr elementSlot, IntPtr unusedSlot, IntPtr idSlot)
        {
            MeshElement[] elements = BodyElements(part, body).Where(e => e.Type == elementType).ToArray();
            count = elements.Length;
            if (count == 0)
                return;
            nodesPerElement = elements[0].Nodes.Length;
            if (elements.Any(e => e.Nodes.Length != elements[0].Nodes.Length))
                throw new InvalidDataException("Elements of type " + elementType + " in body " + body + " differ in node count");
            // The mesh keeps one element block per part, body and type, and hands out the same block again.
            IntPtr elementBlock;
            if (!_ElementBlocks.TryGetValue((part, body, elementType), out elementBlock))
            {
                elementBlock = Marshal.AllocHGlobal(IntPtr.Size);
                _Blocks.Add(elementBlock);
                Marshal.WriteIntPtr(elementBlock, Keep(elements.SelectMany(e => e.Nodes).ToArray()));
                _ElementBlocks.Add((part, body, elementType), elementBlock);
            }
            Marshal.WriteIntPtr(elementSlot, elementBlock);
            Marshal.WriteIntPtr(idSlot, Keep(elements.Select(e => e.Id).ToArray()));
        }

        public void GetElement(int id, int part, int body, int flags, int elementType, ref int nodeCount, ref _sElement element, ref DSRefData reference)
        {
            MeshElement e = Elements.First(x => x.Id == id);
            nodeCount = e.Nodes.Length;
            element.piNodes = Keep(e.Nodes);
            reference.m_id = e.Topology;
            reference.m_type = (uint)e.Type;
        }

        public void GetElementsAttachedToNodeEZ(int id, ref int count, IntPtr slot)
        {
            int[] ids = Elements.Where(e => e.Nodes.Contains(id)).Select(e => e.Id).ToArray();
            count = ids.Length;
            Marshal.WriteIntPtr(slot, Keep(ids));
        }

        public void Dispose()
        {
            foreach (IntPtr block in _Blocks)
                Marshal.FreeHGlobal(block);
            _Blocks.Clear();
            _ElementBlocks.Clear();
        }
    }

    public class PartMesh : IPartMesh
    {
        private readonly AssemblyMesh _Mesh;
        private readonly uint _Part;
        public PartMesh(AssemblyMesh mesh, uint part) { _Mesh = mesh; _Part = part; }
        public IBodyMesh GetBody(int bodyId, int flags) { return new BodyMesh(_Mesh, _Part, (uint)bodyId); }
    }

    public class BodyMesh : IBodyMesh
    {
        private readonly AssemblyMesh _Mesh;
        private readonly uint _Part, _Body;
        public BodyMesh(AssemblyMesh mesh, uint part, uint body) { _Mesh = mesh; _Part = part; _Body = body; }
        public int NumNodesEZ { get { return _Mesh.BodyNodes(_Part, _Body).Length; } }
    }
}

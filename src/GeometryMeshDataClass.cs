/*
 * Loads an assembly's mesh from a native mesh query into managed node and element objects, then
 * answers lookups on them. The base constructor does all the loading. It takes the body-to-part
 * map from the helper and builds one body object per map entry after the first. It then opens each
 * part and body mesh and copies each body's nodes, scaled into the analysis units, and its
 * elements type by type. Last, it scopes each shell thickness to the elements on its selected
 * topologies. Later lookups read the two id-keyed dictionaries, while the derived class adds the
 * public accessors and registers itself with the helper once loading is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ansys.Common.Interop.AnsStdObjects;
using Ansys.Common.Interop.DSPartMgr;
using Ansys.Common.Interop.CAERepObjects;
using Ansys.Common.Interop.idlDSLibrary;

namespace Ans.Simulation.DesignAssessmentAssembly
{
  /// <summary>
  /// Holds the loaded mesh and the lookups over it; it has to be constructed as a
  /// GeometryMeshDataClass, because the constructor casts this to that type for each node and
  /// element it creates.
  /// </summary>
  public class GeometryMeshDataClass_Base
  {
    /// <summary>
    /// Three sequential doubles laid over the native coordinate array, so entry idx of that array
    /// is the node at position idx of the id array returned with it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct sNode
    {
      public double x;

      public double y;

      public double z;
    }

    /// <summary>
    /// Only the first field of the native element block is read: a pointer to the flat array of
    /// node ids.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct sElement
    {
      public System.IntPtr piNodes;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct sTopologyList
    {
      public int iNumTopos; //!Number of entries in psTopos

      [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 20)]
      private DSRefData[] psTopos; //!List of Topology ids
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct DSRefData
    {
      public uint m_id; //!id or hashcode

      public uint m_type; //!ObjectType using enum DSObjectType
    }

    /// <summary>
    /// Reference type passed as the first argument of the GetNumElements, GetNodes and GetElements
    /// calls in the constructor.
    /// </summary>
    private const uint AssemblyRefType = 0x03000000;

    protected Helper _Helper;

    protected Dictionary<int, DAElementClass> _Elements;

    protected Dictionary<int, DANodeClass> _Nodes;

    /// <summary>
    /// Keyed by body id, with the owning part id as value and sorted by body id; every loop here
    /// starts at index 1, so the entry at index 0 never becomes a body.
    /// </summary>
    private SortedList<uint, uint> PartsToBodies;
    private List<DABodyClass> bodyList;

    /// <summary>
    /// One part mesh per distinct part id, opened once and shared by all bodies of that part.
    /// </summary>
    private Dictionary<uint, IPartMesh> _PartMesh;
    /// <summary>
    /// Filled in loop order from slot 0, so map index i lands in slot i - 1; with Count entries the
    /// last slot is never assigned.
    /// </summary>
    private IBodyMesh[] _BodyMesh;
    private int bodyIndex;
    protected IAssemblyMesh _AMesh;
    private IPmAssembly _Assembly;

    public unsafe GeometryMeshDataClass_Base(IAssemblyMesh AMesh, IPmAssembly assembly, Helper Helper, int UnitSystem)
    {
      this._Helper = Helper;
      this._Assembly = assembly;
      this._AMesh = AMesh;
      this._Elements = new Dictionary<int, DAElementClass>();
      this._Nodes = new Dictionary<int, DANodeClass>();
      // Every node coordinate is multiplied by this factor to go from geometry length units to
      // analysis length units.
      double scale = GetScaleFactorForUnits((int)this._Assembly.LengthUnit, UnitSystem);

      IMeshQuery mq = (IMeshQuery)AMesh;

      // CreateBodies reads PartsToBodies, so it has to follow the assignment, which itself follows
      // ResolveBodyToSections.
      _Helper.ResolveBodyToSections();
      this.PartsToBodies = _Helper.getPartsToBodies();
      CreateBodies();
      // With one map entry or none there is no body to load, so nodes and elements stay empty and
      // _PartMesh stays null.
      if (this.PartsToBodies.Count > 1)
      {
        this._PartMesh = new Dictionary<uint, IPartMesh>();
        this._BodyMesh = new IBodyMesh[this.PartsToBodies.Count];
        // Per-body counts are indexed like the map, with slot 0 unused, so the second pass can
        // skip bodies with no nodes or no elements.
        int[] bodyNodeCount = new int[this.PartsToBodies.Count];
        int[] bodyElementCount = new int[this.PartsToBodies.Count];
        uint bodyPart = PartsToBodies.Values[1];
        for (int i = 1; i < this.PartsToBodies.Count; ++i)
        {
          bodyPart = PartsToBodies.Values[i];
          if (!this._PartMesh.ContainsKey(bodyPart))
          {
            this._PartMesh.Add(bodyPart, AMesh.GetPart((int)bodyPart, 0));
          }
          uint assemblyBody = PartsToBodies.Keys[i];
          this._BodyMesh[bodyIndex] = this._PartMesh[bodyPart].GetBody((int)assemblyBody, 0);
          // The element count comes from the mesh query over the whole body, with -1 as the last
          // argument, while the node count comes from the body mesh.
          int eleCount = mq.GetNumElements(AssemblyRefType, bodyPart, assemblyBody, -1);
          int nodeCount = this._BodyMesh[bodyIndex].NumNodesEZ;
          bodyNodeCount[i] = nodeCount;
          bodyElementCount[i] = eleCount;
          bodyIndex++;
        }

        // Each block holds one pointer-sized out slot. The native calls write an array address
        // into it, which is read back with ReadIntPtr. The slots are freed once every body is loaded.
        System.IntPtr pNodeCounter = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.IntPtr.Size);
        System.IntPtr pNodesPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.IntPtr.Size);
        System.IntPtr pNodeIdsPtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.IntPtr.Size);
        System.IntPtr pNodePtr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.IntPtr.Size);
        System.IntPtr pCoordinateList = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.IntPtr.Size);
        // These copies keep the allocated slot addresses, because pNodesPtr, pCoordinateList and
        // pNodePtr are later overwritten with addresses read out of the slots, and the final frees
        // need the originals.
        System.IntPtr NodesPtr = (System.IntPtr)(pNodesPtr.ToPointer());
        System.IntPtr NodeIdsPtr = (System.IntPtr)(pNodeIdsPtr.ToPointer());
        System.IntPtr CoordinateList = (System.IntPtr)(pCoordinateList.ToPointer());
        System.IntPtr NodePtr = (System.IntPtr)(pNodePtr.ToPointer());
        // Out count, rewritten by each GetNodes call and read only when the body reports nodes.
        int nNodes = 0;
        for (int i = 1; i < this.PartsToBodies.Count; ++i)
        {
          bodyPart = PartsToBodies.Values[i];
          uint assemblyBody = PartsToBodies.Keys[i];
          if (bodyNodeCount[i] > 0)
          {
            // Afterwards only the coordinate slot and the NodesPtr slot are read back; they yield
            // parallel arrays of nNodes coordinates and node ids.
            mq.GetNodes(AssemblyRefType, bodyPart, assemblyBody, ref nNodes, CoordinateList, pNodeIdsPtr, NodesPtr);
            if (nNodes > 0)
            {
              // NodesPtr keeps the slot's own address; pNodesPtr now points to the mesh's id array.
              pNodesPtr = System.Runtime.InteropServices.Marshal.ReadIntPtr(NodesPtr);
              int[] nodes = new int[nNodes];
              System.Runtime.InteropServices.Marshal.Copy(pNodesPtr, nodes, 0, nNodes);
              pCoordinateList = System.Runtime.InteropServices.Marshal.ReadIntPtr(CoordinateList);
              unsafe
              {
                // Entry idx of the coordinate array belongs to nodes[idx]; with a scale of 0.1, an
                // x of 250 is stored as 25.
                sNode* coordinateList = (sNode*)((System.IntPtr)pCoordinateList);
                for (int idx = 0; idx < nNodes; ++idx)
                {

                  int nodeId = nodes[idx];
                  _sNode dummyNode = new _sNode();
                  _sTopologyList dummyTopos = new _sTopologyList();
                  // The per-node query serves only for its topology list; the coordinates come
                  // from the bulk array above.
                  mq.GetNodeEZ(nodeId, ref dummyNode, ref dummyTopos);
                  IntPtr listTopos = dummyTopos.psTopos;
                  int[] topoList = new int[dummyTopos.iNumTopos];
                  System.Runtime.InteropServices.Marshal.Copy(listTopos, topoList, 0, (dummyTopos.iNumTopos));
                  // A node id met again in a later body is skipped, so the first body in body-id
                  // order supplies its coordinates and topologies.
                  if (!this._Nodes.ContainsKey(nodes[idx]))
                  {
                    this._Nodes.Add(nodes[idx], new DANodeClass((GeometryMeshDataClass)this, nodes[idx], coordinateList[idx].x * scale, coordinateList[idx].y * scale, coordinateList[idx].z * scale, topoList));
                  }
                }
              }
            }
          }
          if (bodyElementCount[i] > 0)
          {

            // Element type indices 0 through 32 are queried in turn for each body; a type
            // returning an eCount of 0 adds nothing.
            for (int n = 0; n < 33; ++n)
            {
              int eCount = 0;
              int npElement = 0;

              // Resets the slot to a zero pointer before each query, so the read after the call
              // does not start from the previous type's address.
              Marshal.StructureToPtr(new sElement(), pNodeCounter, false);

              System.IntPtr eTypes = (System.IntPtr)pNodeCounter.ToPointer();
              // A failed query for one type is reported as a warning, and the loop goes on with the
              // other types and bodies.
              try
              {
                mq.GetElements(AssemblyRefType, bodyPart, assemblyBody, n, ref eCount, ref npElement, eTypes, NodeIdsPtr, NodePtr);
                if (eCount > 0)
                {
                  // The element block belongs to the mesh: it is only read, and the slot stays ours.
                  System.IntPtr pElementBlock = System.Runtime.InteropServices.Marshal.ReadIntPtr(eTypes);
                  // The NodePtr slot yields the element id array, eCount entries long, in the same
                  // order as the rows of the node array.
                  pNodePtr = System.Runtime.InteropServices.Marshal.ReadIntPtr(NodePtr);

                  sElement eNodes = (sElement)System.Runtime.InteropServices.Marshal.PtrToStructure(pElementBlock, typeof(sElement));
                  // Node ids come flat, npElement per element: element b uses entries b *
                  // npElement up to b * npElement + npElement - 1, so with 4 nodes per element,
                  // element 2 uses entries 8 to 11.
                  int[] nodesForElement = new int[eCount * npElement];
                  System.Runtime.InteropServices.Marshal.Copy(eNodes.piNodes, nodesForElement, 0, eCount * npElement);

                  int[] elementIds = new int[eCount];
                  System.Runtime.InteropServices.Marshal.Copy(pNodePtr, elementIds, 0, eCount);

                  for (int b = 0; b < eCount; ++b)
                  {
                    int[] connectivity = new int[npElement];
                    for (int a = 0; a < npElement; ++a)
                    {
                      connectivity[a] = nodesForElement[(b * npElement) + a];
                    }
                    // The connectivity passes through an unmanaged buffer that is freed right
                    // after setConnectivity, so the element has to copy the ids rather than keep
                    // the pointer.
                    IntPtr conList = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int) * npElement);
                    System.Runtime.InteropServices.Marshal.Copy(connectivity, 0, conList, npElement);
                    int elementId = elementIds[b];
                    int elementNodeCount = 0;
                    _sElement dummyElement = new _sElement();
                    Ansys.Common.Interop.idlDSLibrary.DSRefData element = new Ansys.Common.Interop.idlDSLibrary.DSRefData();
                    // This call supplies the element's topology reference; its m_id becomes the
                    // topology id that getElementsByTopologyList matches against.
                    mq.GetElement(elementId, 0, 0, 0, n, ref elementNodeCount, ref dummyElement, ref element);
                    // An element id seen before keeps its first body, part and type; the buffer is
                    // still freed for the repeat.
                    if (!this._Elements.ContainsKey(elementId))
                    {
                      this._Elements.Add(elementId, new DAElementClass((GeometryMeshDataClass)this, n, (int)assemblyBody, (int)bodyPart, elementId, element.m_id));
                      this._Elements[elementId].setConnectivity(conList, npElement);
                    }
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(conList);
                  }
                }
              }
              catch (Exception e)
              {
                DAAssemblyException.GenerateWarning(1, "Elements of this type could not be loaded.", n.ToString(), assemblyBody.ToString(), e.Message);
              }
            }
          }
        }
        // Frees the five slots by their original addresses; the mesh-owned arrays whose addresses
        // were read out of them are not freed here.
        foreach (System.IntPtr slot in new System.IntPtr[] { pNodeCounter, NodesPtr, NodeIdsPtr, CoordinateList, NodePtr })
          System.Runtime.InteropServices.Marshal.FreeCoTaskMem(slot);
        // For each thickness definition, the selected topology ids are turned into element ids by
        // matching each loaded element's topology id; when nothing matches, the scope is set to an
        // empty array.
        ShellThickness[] thicList = _Helper.getShellThickness();
        foreach (ShellThickness st in thicList)
        {
          int[] top = st.getSelectedElementTopologyIDs();
          if (top != null)
          {
            
            // Topology ids arrive as ints and are cast to uint unchecked, so a negative id wraps
            // to a large value instead of failing.
            int topLength = top.GetLength(0);
            uint[] topIDs = new uint[topLength];
            for (int i = 0; i < topLength; ++i)
            {
              topIDs[i] = (uint)(top[i]);
            }
            DAElementClass[] elements = getElementsByTopologyList(topIDs);
            if (elements != null)
            {
              List<int> elementIds = new List<int>();
              foreach (DAElementClass element in elements)
              {
                elementIds.Add(element.Id);
              }
              st.setScopedElements(elementIds.ToArray());
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns the analysis multiplier divided by the geometry multiplier, each picked by unit
    /// code; a code missing from its switch keeps 1.0. GeometryUnits 2 with AnalysisUnits 5 gives
    /// 100 / 1000 = 0.1.
    /// </summary>
    private double GetScaleFactorForUnits(int GeometryUnits, int AnalysisUnits)
    {
      double geoUnitMultiplier = 1e0;
      double anyUnitMultiplier = 1e0;
      switch (GeometryUnits)
      {
          case -1:
          geoUnitMultiplier = 1.0;
          break;
          case 0:
          geoUnitMultiplier = 1.0;
          break;
          case 1:
          geoUnitMultiplier = 100.0;
          break;
          case 2:
          geoUnitMultiplier = 1000.0;
          break;
          case 3:
          geoUnitMultiplier = 3.2809;
          break;
          case 4:
          geoUnitMultiplier = 39.3708;
          break;
          case 9:
          geoUnitMultiplier = 1000000.0;
          break;
          case 10:
          geoUnitMultiplier = 1000000000.0;
          break;
      }

      switch (AnalysisUnits)
      {
          case 15:
          anyUnitMultiplier = 1.0;
          break;
          case 11:
          anyUnitMultiplier = 1.0;
          break;
          case 5:
          anyUnitMultiplier = 100.0;
          break;
          case 6:
          anyUnitMultiplier = 1000.0;
          break;
          case 7:
          anyUnitMultiplier = 3.2809;
          break;
          case 8:
          anyUnitMultiplier = 39.3708;
          break;
          case 10:
          anyUnitMultiplier = 1000000.0;
          break;
      }
      return (anyUnitMultiplier / geoUnitMultiplier);
    }

    /// <summary>
    /// Builds the full match array and then indexes it, so an index beyond the matches throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal DAElementClass getElementsByTopologyID(uint id, int index)
    {
      DAElementClass[] elementArray = getElementsByTopologyID(id);
      return elementArray[index];
    }

    internal DAElementClass[] getElementsByTopologyID(uint id)
    {
      uint[] idList = new uint[1];
      idList[0] = id;
      return getElementsByTopologyList(idList);
    }

    /// <summary>
    /// Same as the single-id overload but for several ids; positions follow the enumeration order
    /// of the element dictionary.
    /// </summary>
    internal DAElementClass getElementsByTopologyList(uint[] ids, int index)
    {
      DAElementClass[] elems = getElementsByTopologyList(ids);
      return elems[index];
    }

    /// <summary>
    /// Checks every loaded element against every id, so cost grows with elements times ids; an
    /// element is added once, on its first matching id, and no match gives an empty array, not
    /// null.
    /// </summary>
    internal DAElementClass[] getElementsByTopologyList(uint[] ids)
    {
      List<DAElementClass> elements = new List<DAElementClass>();
      foreach (KeyValuePair<int, DAElementClass> element in this._Elements)
      {
        for (int i = 0; i < ids.Length; i++)
        {
          if (element.Value.TopologyID() == ids[i])
          {
            if (!elements.Contains(element.Value))
            {
              elements.Add(element.Value);
              break;
            }
          }
        }
      }
      return elements.ToArray();
    }

    /// <summary>
    /// Works like the element lookup, but a node matches when any of its topologies equals an id,
    /// since GetNodeEZ can give a node several topologies.
    /// </summary>
    public DANodeClass[] getNodesByTopologyList(uint[] ids)
    {
      List<DANodeClass> nodes = new List<DANodeClass>();
      foreach (KeyValuePair<int, DANodeClass> node in this._Nodes)
      {
        for (int i = 0; i < ids.Length; i++)
        {
          if (node.Value.IncludedInTopo(ids[i]))
          {
            if (!nodes.Contains(node.Value))
            {
              nodes.Add(node.Value);
              break;
            }
          }
        }
      }
      return nodes.ToArray();
    }

    /// <summary>
    /// The native call writes the count into nEleCount and an array address into the slot, and
    /// nEleCount ints are copied from that address; the ids come straight from the mesh, so some
    /// may be absent from _Elements.
    /// </summary>
    public unsafe int[] ConnectedElementIDs(int Id)
    {
      //returns ids of connected elements for the supplied node id.

      // Freed in the finally block, whether or not the query succeeds.
      IntPtr pNodeCounter = IntPtr.Zero;
      try
      {
        int nEleCount = 0;
        IMeshQuery mq = (IMeshQuery)_AMesh;
        pNodeCounter = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.IntPtr.Size);
        System.IntPtr nodeCounter = (System.IntPtr)pNodeCounter.ToPointer();
        mq.GetElementsAttachedToNodeEZ(Id, ref nEleCount, nodeCounter);
        int[] elements = new int[nEleCount];
        IntPtr conList = System.Runtime.InteropServices.Marshal.ReadIntPtr(nodeCounter);
        System.Runtime.InteropServices.Marshal.Copy(conList, elements, 0, nEleCount);
        return elements;
      }
      catch
      {
        DAAssemblyException.GenerateWarning(2, "Could not retrieve the Connected Element Ids.", Id.ToString());
        return null;
      }
      finally
      {
        // If the allocation never ran, pNodeCounter is still IntPtr.Zero, for which FreeCoTaskMem
        // does nothing.
        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pNodeCounter);
      }
    }

    /// <summary>
    /// Runs the same native query as ConnectedElementIDs, then keeps only ids present in _Elements;
    /// callers get a non-empty array, or null with a warning when none remain or the query fails.
    /// </summary>
    public unsafe DAElementClass[] ConnectedElements(int Id)
    {
      //returns the connected elements for the supplied node id.

      IntPtr pNodeCounter = IntPtr.Zero;
      try
      {
        int nEleCount = 0;
        IMeshQuery mq = (IMeshQuery)_AMesh;
        pNodeCounter = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.IntPtr.Size);
        System.IntPtr nodeCounter = (System.IntPtr)pNodeCounter.ToPointer();
        mq.GetElementsAttachedToNodeEZ(Id, ref nEleCount, nodeCounter);
        int[] elements = new int[nEleCount];
        IntPtr conList = System.Runtime.InteropServices.Marshal.ReadIntPtr(nodeCounter);
        Marshal.Copy(conList, elements, 0, nEleCount);

        List<DAElementClass> eles = new List<DAElementClass>();
        for (int i = 0; i < elements.Length; i++)
        {
          if ((this._Elements).ContainsKey(elements[i]))
          {
            eles.Add(this._Elements[elements[i]]);
          }
        }
        if (eles.Count > 0)
        {
          return eles.ToArray();
        }
        else
        {
          DAAssemblyException.GenerateWarning(2, "No Connected Elements were found for the specified Id." );
          return null;
        }
      }
      catch
      {
        DAAssemblyException.GenerateWarning(2, "Could not retrieve the Connected Elements.", Id.ToString());
        return null;
      }
      finally
      {
        Marshal.FreeCoTaskMem(pNodeCounter);
      }
    }

    internal Helper getHelper()
    {
      return _Helper;
    }

    private IPmPartColl GetAssemblyParts()
    {
      return _Assembly.get_Parts(1);
    }

    /// <summary>
    /// Creates one body per map entry from index 1, in body-id order, each given the thickness the
    /// helper reports for that body id.
    /// </summary>
    private void CreateBodies()
    {
      bodyList = new List<DABodyClass>();
      for (int i = 1; i < PartsToBodies.Count; ++i)
      {
        uint partId = PartsToBodies.Values[i];
        uint bodyId = PartsToBodies.Keys[i];
        DABodyClass body = new DABodyClass(bodyId, partId);
        double thk = _Helper.getUnderlyingBodyThickness(bodyId);
        body.setShellSectionDataStructure(thk);
        bodyList.Add(body);
      }
    }

    /// <summary>
    /// Returns a new array on each call, so changing it does not change the body list.
    /// </summary>
    public DABodyClass[] GetBodies()
    {
      return bodyList.ToArray();
    }

    /// <summary>
    /// Only swaps the helper; loaded nodes, elements, bodies and shell thickness scopes are not
    /// rebuilt.
    /// </summary>
    internal void putHelper(Helper Helper)
    {
      _Helper = Helper;
      return;
    }
  }

  /// <summary>
  /// Public face of the loaded mesh: id and position lookups over the two dictionaries, plus
  /// deprecated methods that warn and forward.
  /// </summary>
  public class GeometryMeshDataClass : GeometryMeshDataClass_Base
  {
    public GeometryMeshDataClass(IAssemblyMesh aMesh, IPmAssembly assembly, Helper helper, int unitSystem)
        : base(aMesh, assembly, helper, unitSystem)
    {
      // Runs only after the base constructor has loaded nodes, elements and scopes, so the helper
      // receives a finished mesh.
      _Helper.setMeshRef(this);
    }

    ///<summary>
    ///Returns the number of Nodes in the MeshData instance.
    ///</summary>
    public int NodeCount
    {
      get
      {
        return _Nodes.Count;
      }
    }
    ///<summary>
    ///Returns the number of Elements in the MeshData instance.
    ///</summary>
    public int ElementCount
    {
      get
      {
        return _Elements.Count;
      }
    }
    ///<summary>
    ///Returns the Element associated with the supplied Id.
    ///</summary>
    public DAElementClass ElementById(int Id)
    {
      if (_Elements.ContainsKey(Id))
      {
        return _Elements[Id];
      }
      else
      {
        DAAssemblyException.GenerateWarning(1, "No DAElements were found in the MeshData with the specified Id.", Id.ToString());
        return null;
      }
    }
    ///<summary>
    ///Returns an array containing all of the DAElements found in the MeshData object, otherwise returns null.
    ///</summary>
    public DAElementClass[] Elements()
    {
      // Returns a new array on each call; an empty mesh gives null with a warning rather than an
      // empty array.
      if (this._Elements != null && this._Elements.Count > 0)
      {
        List<DAElementClass> le = new List<DAElementClass>(this._Elements.Values);
        return le.ToArray();
      }
      else
      {
        DAAssemblyException.GenerateWarning(2, "No DAElements were found in the MeshData.");
        return null;
      }
    }
    ///<summary>
    ///Returns the Node associated with the supplied Node Id.
    ///</summary>
    public DANodeClass NodeById(int Id)
    {
      if (_Nodes.ContainsKey(Id))
      {
        return _Nodes[Id];
      }
      else
      {
        DAAssemblyException.GenerateWarning(1, "No DANodes were found in the MeshData with the specified Id.", Id.ToString());
        return null;
      }
    }
    ///<summary>
    ///Returns an array containing all of the DANodes found in the MeshData object, otherwise returns null.
    ///</summary>
    public DANodeClass[] Nodes()
    {
      if (this._Nodes != null && this._Nodes.Count > 0)
      {
        List<DANodeClass> ln = new List<DANodeClass>(this._Nodes.Values);
        return ln.ToArray();
      }
      else
      {
        DAAssemblyException.GenerateWarning(2, "No DANodes were found in the MeshData.");
        return null;
      }
    }
    ///<summary>
    ///Returns an array of DAElementClasses associated with the supplied array of Ids, otherwise returns null.
    ///</summary>
    public DAElementClass[] ElementsByIds(int[] Ids)
    {
      if (this._Elements != null && this._Elements.Count > 0)
      {
        List<DAElementClass> le = new List<DAElementClass>();
        // Unknown ids are skipped without a warning, while order and repeats of Ids are kept, so a
        // repeated id yields the same element twice.
        for (int i = 0; i < Ids.Length; i++)
        {
          if (_Elements.ContainsKey(Ids[i]))
          {
            le.Add(_Elements[Ids[i]]);
          }
        }
        if (le.Count > 0)
        {
          return le.ToArray();
        }
        else
        {
          DAAssemblyException.GenerateWarning(2, "No DAElements were found in the MeshData with the specified Ids.");
        }
      }
      else
      {
        DAAssemblyException.GenerateWarning(2, "No DAElements were found in the MeshData.");
      }
      return null;
    }
    ///<summary>
    ///Returns an array of DANodeClasses associated with the supplied array of Ids, otherwise returns null.
    ///</summary>
    public DANodeClass[] NodesByIds(int[] Ids)
    {
      if (this._Nodes != null && this._Nodes.Count > 0)
      {
        List<DANodeClass> ln = new List<DANodeClass>();
        // Same rules as ElementsByIds: unknown ids skipped, order and repeats kept, null when
        // nothing matches.
        for (int i = 0; i < Ids.Length; i++)
        {
          if (_Nodes.ContainsKey(Ids[i]))
          {
            ln.Add(_Nodes[Ids[i]]);
          }
        }
        if (ln.Count > 0)
        {
          return ln.ToArray();
        }
        else
        {
          DAAssemblyException.GenerateWarning(2, "No DANodes were found in the MeshData with the specified Ids.");
        }
      }
      else
      {
        DAAssemblyException.GenerateWarning(2, "No DANodes were found in the MeshData.");
      }
      return null;
    }
    ///<summary>
    ///This method is deprecated.  Returns the number of Nodes in the MeshData instance.
    ///</summary>
    public int NoOfNodes()
    {
      string message0 = "To obtain the number of Nodes from the MeshData class, use MeshData.NodeCount.";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return NodeCount;
    }
    ///<summary>
    ///This method is deprecated.  Returns the number of Elements in the MeshData instance.
    ///</summary>
    public int NoOfElements()
    {
      string message0 = "To obtain the number of Elements from the MeshData class, use MeshData.ElementCount.";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return ElementCount;
    }
    ///<summary>
    ///This method is deprecated.  Returns an Element from the MeshData instance.
    ///</summary>
    public DAElementClass ElementbyID(int ID)
    {
      string message0 = "To obtain an Element by its Id from the MeshData class, use MeshData.ElementById( int Id ).";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return ElementById(ID);
    }
    ///<summary>
    ///This method is deprecated.  Returns a Node from the MeshData instance.
    ///</summary>
    public DANodeClass NodebyID(int ID)
    {
      string message0 = "To obtain a Node by its Id from the MeshData class, use MeshData.NodeById( int Id ).";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return NodeById(ID);
    }
    ///<summary>
    ///This method is deprecated.  Returns an array of integers containing the Ids of the connected Elements for the supplied Node Id.
    ///</summary>
    public int[] getConnectedElementIDs(int ID)
    {
      string message0 = "To obtain the connected Element Ids of a Node from the DANode class, use DANode.ConnectedElementIds( int Id ).";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return ConnectedElementIDs(ID);
    }
    ///<summary>
    ///This method is deprecated.  Returns an array of DAElements connected to the supplied Node Id.
    ///</summary>
    public DAElementClass[] getConnectedElements(int ID)
    {
      string message0 = "To obtain the connected Elements of a Node from the DANode class, use DANode.ConnectedElements( int Id ).";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return ConnectedElements(ID);
    }
    ///<summary>
    ///This method is deprecated.  Returns an array of Elements for an array of Ids.
    ///</summary>
    public DAElementClass[] getElementsByID(int[] ids)
    {
      string message0 = "To obtain Elements by their Ids from the MeshData class, use MeshData.ElementsByIds( int[] Ids ).";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return ElementsByIds(ids);
    }
    ///<summary>
    ///This method is deprecated.  Returns an array of Nodes for an array of Ids.
    ///</summary>
    public DANodeClass[] getNodesByID(int[] ids)
    {
      string message0 = "To obtain Nodes by their Ids from the MeshData class, use MeshData.NodesByIds( int[] Ids ).";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      return NodesByIds(ids);
    }
    ///<summary>
    ///This method is deprecated.  Returns an Element at position index.
    ///</summary>
    public DAElementClass Element(int index)
    {
      string message0 = "To obtain an Element at position index from the MeshData class, use MeshData.Elements() and reference an index within the returned array.";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      List<DAElementClass> ele;
      DAElementClass e;
      try
      {
        // Copies all values into a list on every call; the position follows the dictionary's
        // enumeration order, the same order Elements() returns.
        ele = new List<DAElementClass>(this._Elements.Values);
        e = ele[index];
      }
      catch
      {
        // An index outside the list lands here and gives a warning and null instead of an
        // exception.
        DAAssemblyException.GenerateWarning(1, "The index specified references outside of the DAElements array.", index.ToString());
        return null;
      }
      return e;
    }
    ///<summary>
    ///This method is deprecated.  Returns a Node at position index.
    ///</summary>
    public DANodeClass Node(int index)
    {
      string message0 = "To obtain a Node at position index from the MeshData class, use MeshData.Nodes() and reference an index within the returned array.";
      DAAssemblyException.GenerateDeprecateWarning(message0);
      List<DANodeClass> node;
      DANodeClass n;
      try
      {
        // Same copy-and-index as Element(int), over the node dictionary.
        node = new List<DANodeClass>(this._Nodes.Values);
        n = node[index];
      }
      catch
      {
        DAAssemblyException.GenerateWarning(1, "The index specified references outside of the DANodes array.", index.ToString());
        return null;
      }
      return n;
    }
  }
}

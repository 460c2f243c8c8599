using System;
using System.Collections.Generic;
using System.Linq;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Node and element IDs are read once at construction; the missing list is filled on demand
    /// from the mesh connectivity.
    /// </summary>
    public class NamedSelectionClass
    {
        private DesignAssessment _Parent;
        private Helper _Helper;
        private string _Caption;
        private string _ScopingID;
        private UInt32 _ID;
        private string _ScopingType;
        private List<int> _SelectedNodes;
        private List<int> _SelectedElements;
        private GeometryScopeDataClass _GeometryScope;

        public NamedSelectionClass(DesignAssessment parent, Helper helper, UInt32 ID, string caption, string scopingID, string scopingType)
        {
            _Parent = parent;
            _Helper = helper;
            _ID = ID;
            _Caption = caption;
            _ScopingID = scopingID;
            _ScopingType = scopingType;
            // The geometry scope reader exists only during construction; it is destroyed and
            // nulled right after both lists are filled, so it must not be used later.
            _GeometryScope = new GeometryScopeDataClass(_Helper.getCaeRepPath());
            _SelectedNodes = new List<int>();
            _SelectedElements = new List<int>();
            PopulateSelectedElements();
            PopulateSelectedNodes();

            _GeometryScope.DestroyGeometryScopeDataClass();
            _GeometryScope = null;
        }

        private void PopulateSelectedElements()
        {
            UInt32[] EleIDs = _GeometryScope.GetElementIDsForScope(_ScopingID);
            // An empty scope keeps the empty list from the constructor rather than an empty list
            // from ToList.
            if (EleIDs.Length > 0)
            {
                //remove dups first, since they will probably be shared nodes for some geometry
                HashSet<int> temp = new HashSet<int>();
                for (int i = 0; i < EleIDs.Length; i++)
                {
                    // Element IDs are narrowed from UInt32 to int; the HashSet drops duplicates,
                    // so list order is not the order of the source array.
                    temp.Add((int)EleIDs[i]);
                }
                _SelectedElements = temp.ToList();
            }
        }

        private void PopulateSelectedNodes()
        {
            UInt32[] NodeIDs = _GeometryScope.GetNodeIDsForScope(_ScopingID);
            if (NodeIDs.Length > 0)
            {
                //remove dups first, since they will probably be shared nodes for some geometry
                HashSet<int> temp = new HashSet<int>();
                for (int i = 0; i < NodeIDs.Length; i++)
                {
                    temp.Add((int)NodeIDs[i]);
                }
                // Like elements, duplicates are dropped and the resulting order is HashSet order.
                _SelectedNodes = temp.ToList();

            }
        }

        private void SetGeometryResultType()
        {
        }

        /// <summary>
        /// spool this NamedSelection result type based on:
        ///  nodes and elements present - mesh and geometry result type.
        /// </summary>
        public string DisplayType(string type)
        {
            // Element-based types fall back to "Nodal" when no elements are selected; note this
            // can return before the node check below.
            if (type == "ElementNodal" || type == "Elemental")
                if (_SelectedElements == null || _SelectedElements.Count < 1)
                    return "Nodal";

            // Node-based types fall back to "Elemental" when no nodes are selected. If both lists
            // are empty, "Elemental" becomes "Nodal" and "ElementNodal" becomes "Nodal" too.
            if ((type == "ElementNodal" || type == "Nodal") && (_SelectedNodes == null || _SelectedNodes.Count < 1))
                return "Elemental";
            else
                //returned output unchanged
                return type;


        }

        /// <summary>
        /// Add NodeID to selected nodes if not already in it
        /// </summary>
        /// <param name="NodeID"></param>
        void AddToSelectedNodes(int NodeID)
        {
            // Contains is a linear scan, so filling from many elements costs roughly elements
            // times nodes.
            if (!_SelectedNodes.Contains(NodeID))
                _SelectedNodes.Add(NodeID);
        }

        /// <summary>
        /// Add elementID to selected elements if not already in it
        /// </summary>
        /// <param name="ElementID"></param>
        void AddToSelectedElements(int ElementID)
        {
            if (!_SelectedElements.Contains(ElementID))
                _SelectedElements.Add(ElementID);
        }

        /// <summary>
        /// get the count of selected nodes
        /// </summary>
        public int SelectedNodeCount
        {
            get { return _SelectedNodes.Count(); }
        }

        /// <summary>
        /// get the count of selected elements
        /// </summary>
        public int SelectedElementCount
        {
            get { return _SelectedElements.Count(); }
        }

        /// <summary>
        /// Get generated nodes for selection irrespective of it is created using node scoping or element scoping.
        /// </summary>
        /// <returns></returns>
        public DANodeClass[] Nodes()
        {
            // Nodes are derived from elements only when the selection had no nodes; once filled,
            // the list is cached and later calls skip this loop.
            if (SelectedNodeCount <= 0 && SelectedElementCount > 0)
            {
                //find list of nodes
                for (int i = 0; i < _SelectedElements.Count; i++)
                {
                    //find its element from parent mesh Id
                    DAElementClass _ele = _Parent.MeshData.ElementById(_SelectedElements[i]);
                    //add all nodes
                    int[] _nodes = _ele.NodeIds();
                    for (int j = 0; j < _nodes.Length; j++)
                    {
                        AddToSelectedNodes(_nodes[j]);
                    }

                }

            }
            return _Parent.MeshData.NodesByIds(_SelectedNodes.ToArray());

        }

        /// <summary>
        /// Get generated elements for selection irrespective of it is created using node scoping or element scoping.
        /// </summary>
        /// <returns></returns>
        public DAElementClass[] Elements()
        {
            // Mirrors Nodes(): elements are derived from connected elements only when no elements
            // were selected, and the result is kept in the list.
            if (SelectedElementCount <= 0 && SelectedNodeCount > 0)
            {
                //find list of elements
                for (int i = 0; i < _SelectedNodes.Count; i++)
                {
                    //find its node from parent mesh Id
                    DANodeClass _ele = _Parent.MeshData.NodeById(_SelectedNodes[i]);
                    //add all connected elements
                    int[] _elements = _ele.ConnectedElementIds();
                    for (int j = 0; j < _elements.Length; j++)
                    {
                        AddToSelectedElements(_elements[j]);
                    }

                }

            }

            return _Parent.MeshData.ElementsByIds(_SelectedElements.ToArray());

        }

        public UInt32 Id
        {
            get { return _ID; }
        }

        public string TreeName
        {
            get { return _Caption; }
        }

        public string Scope
        {
            get { return _ScopingID; }
        }


    }
}

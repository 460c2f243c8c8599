using System;
using Ans.Simulation.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Class DANodeClass_Base
    /// To define a DANode for derivation.
    /// </summary>
    public class DANodeClass_Base
    {
        #region Protected Member Variables
        protected GeometryMeshDataClass _ParentMesh;
        protected Double _x;
        protected Double _y;
        protected Double _z;
        protected Int32 _ID;
        protected Int32[] _TopologyIDs;
        protected Boolean _IsOrientationNode;
        #endregion Protected Member Variables

        #region Constructors

        /// <summary>
        /// Leaves ID, coordinates and topology IDs at defaults; _TopologyIDs stays null until set
        /// elsewhere.
        /// </summary>
        public DANodeClass_Base(GeometryMeshDataClass parent)
        {
            _ParentMesh = parent;
            _IsOrientationNode = false;
        }

        public DANodeClass_Base(GeometryMeshDataClass parent, Int32 id, Double x, Double y, Double z, Int32[] TopoIDs)
        {
            _ParentMesh = parent;
            _ID = id;
            _x = x;
            _y = y;
            _z = z;
            _TopologyIDs = TopoIDs;
            _IsOrientationNode = false;
        }

        #endregion Constructors

        #region Internal Functions

        internal void setParent(GeometryMeshDataClass parent)
        {
            _ParentMesh = parent;
        } // setParent()

        internal Double[] coords()
        {
            // Returns a new array each call, so callers cannot alter the node's coordinates
            // through it.
            Double[] theCoords = new Double[3];
            theCoords[0] = _x;
            theCoords[1] = _y;
            theCoords[2] = _z;
            return theCoords;
        } // coords()

        /// <summary>
        /// Set by a beam element's setConnectivity when this node is its last connected node;
        /// nothing shown clears it.
        /// </summary>
        internal void setIsOrientationNode(Boolean IsOrientationNode)
        {
            _IsOrientationNode = IsOrientationNode;
        } // setIsOrientationNode()

        #endregion Internal Functions

        #region Public Functions

        /// <summary>
        /// Function  TopologyIDs()
        /// This Function is used elsewhere to get the topology IDs for this node.
        /// Returns : Int32 [] the topology IDs
        /// </summary>
        public Int32[] TopologyIDs()
        {
            return _TopologyIDs;
        } // TopologyIDs()

        #endregion Public Functions

        #region Private Functions

        internal Boolean IncludedInTopo(UInt32 TopoID)
        {
            // Throws if _TopologyIDs is null, as after the parent-only constructor.
            for (int i = 0; i < _TopologyIDs.Length; i++)
            {
                // The cast reinterprets negative IDs as large unsigned values, e.g. -1 compares
                // equal to 4294967295.
                UInt32 x = (UInt32) _TopologyIDs[i];
                if (x == TopoID)
                {
                    return true;
                }
            }
            return false;
        } // IncludedInTopo()

        #endregion Private Functions
    } // public class DANodeClass_Base

    /// <summary>
    /// Class DANodeClass
    /// This class encapsulates the node class with its various properties
    /// </summary>
    public class DANodeClass: DANodeClass_Base
    {
        #region Constructors

        /// <summary>
        /// Constructor DANodeClass()
        /// </summary>
        public DANodeClass(GeometryMeshDataClass parent, Int32 id, Double x, Double y, Double z, Int32[] TopoIDs)
            : base(parent, id, x, y, z, TopoIDs)
        {
        } // Constructor DANodeClass()

        #endregion Constructors

        #region Properties

        public Int32 Id
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// Property X().
        /// This Function is used elsewhere to get the global x coordinate value provided for this node.
        /// Returns : Double the x of the node
        /// </summary>
        public Double X
        {
            get
            {
                return _x;
            }
        } // X()

        /// <summary>
        /// Property Y().
        /// This Function is used elsewhere to get the global y coordinate value provided for this node.
        /// Returns : Double the y of the node
        /// </summary>
        public Double Y
        {
            get
            {
                return _y;
            }
        } // Y()

        /// <summary>
        /// Property Z().
        /// This Function is used elsewhere to get the global z coordinate value provided for this node.
        /// Returns : Double the z of the node
        /// </summary>
        public Double Z
        {
            get
            {
                return _z;
            }
        } // Z()

        /// <summary>
        /// Property ConnectedElementCount()
        /// This Function is used elsewhere to find out the number of elements connecting to a specific node.
        /// NOTE: This is checked only at the most granular level in the geometry. Hence if the node only exists in a body then
        /// it is the element count connecting only in that body that is checked.
        /// Returns : Int32 representing the number of connected elements.
        /// </summary>
        public Int32 ConnectedElementCount
        {
            get
            {
                // Fetches the full ID array from the mesh on every read just to take its length.
                return ConnectedElementIds().Length;
            }
        } // NoOfConnectedElements()

        /// <summary>
        /// Property IsOrientationNode()
        /// Returns whether this node is an orientation node for an anisotropic beam.
        /// </summary>
        public Boolean IsOrientationNode
        {
            get
            {
                return _IsOrientationNode;
            }
        } // IsOrientationNode()

        #endregion Properties

        #region Functions

        /// <summary>
        /// Function  ConnectedElementIDs()
        /// This Function is used elsewhere to get the Ids of the elements connected to a specific node.
        /// NOTE: This is checked only at the most granular level in the geometry.Hence if the node only exists in a body then
        /// it is the element count connecting only in that body that is checked.
        /// Returns : Int32 [] representing the connected elements.
        /// </summary>
        public Int32[] ConnectedElementIds()
        {
           // Connectivity is queried from the parent mesh on each call rather than stored on the
           // node.
           return _ParentMesh.ConnectedElementIDs( _ID );
        } // ConnectedElementIDs()

        /// <summary>
        /// Function  ConnectedElements()
        /// This Function is used elsewhere to get the elements connected to a specific node.
        /// NOTE: This is checked only at the most granular level in the geometry.Hence if the node only exists in a body then
        /// it is only elements in that body that are checked.
        /// Returns : DAElementClass [] representing the connected elements.
        /// </summary>
        public DAElementClass[] ConnectedElements()
        {
            return _ParentMesh.ConnectedElements( _ID );
        } // _ConnectedElements()

        #endregion Functions

        #region Deprecated Functions

        /// <summary>
        /// Function  ID()
        /// This Function is used elsewhere to get the node Id.
        /// Returns : Int32 node ID
        /// </summary>
        public Int32 ID()
        {
            String theDes = "To obtain the Node Id of a node from the DANode class, use DANode.Id.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return Id;
        } // ID()

        /// <summary>
        /// Function  x()
        /// This Function is used elsewhere to get the global x coordinate value provided for this node.
        /// Returns : Double the x of the node
        /// </summary>
        public Double x()
        {
            String theDes = "To obtain the Value X of a node from the DANode class, use DANode.X.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return X;
        } // x()

        /// <summary>
        /// Function  y()
        /// This Function is used elsewhere to get the global y coordinate value provided for this node.
        /// Returns : Double the y of the node
        /// </summary>
        public Double y()
        {
            String theDes = "To obtain the Value Y of a node from the DANode class, use DANode.Y.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return Y;
        } // y()

        /// <summary>
        /// Function  z()
        /// This Function is used elsewhere to get the global z coordinate value provided for this node.
        /// Returns : Double the z of the node
        /// </summary>
        public Double z()
        {
            String theDes = "To obtain the Value Z of a node from the DANode class, use DANode.Z.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return Z;
        } // z()

        /// <summary>
        /// Function  ConnectedElementIDs()
        /// This Function is used elsewhere to get the Ids of the elements connected to a specific node.
        /// NOTE: This is checked only at the most granular level in the geometry.Hence if the node only exists in a body then
        /// it is the element count connecting only in that body that is checked.
        /// Returns : Int32 [] representing the connected elements.
        /// </summary>
        public Int32[] ConnectedElementIDs()
        {
            String theDes = "To obtain the Connected Element Ids of a node from the DANode class, use DANode.ConnectedElementIds().";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return ConnectedElementIds();
        } // ConnectedElementIDs()

        /// <summary>
        /// Function  NoOfConnectedElements()
        /// This Function is used elsewhere to find out the number of elements connecting to a specific node.
        /// NOTE: This is checked only at the most granular level in the geometry.Hence if the node only exists in a body then
        /// it is the element count connecting only in that body that is checked.
        /// Returns : Int32 representing the number of connected elements.
        /// </summary>
        public Int32 NoOfConnectedElements()
        {
            String theDes = "To obtain the Number of Connected Elements to a node from the DANode class, use DANode.ConnectedElementCount.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return ConnectedElementCount;
        } // NoOfConnectedElements()

        #endregion Deprecated Functions
    } // public class DANodeClass
}

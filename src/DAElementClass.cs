using System;
using System.Linq;
using Ans.Simulation.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Class DAElementClass_Base
    /// To supply a IronPython interface for generic Element data.
    /// </summary>
    public class DAElementClass_Base
    {
        #region Protected Member Variables
        protected GeometryMeshDataClass _ParentMesh;
        protected Int32 _Type;
        protected Int32 _NoOfConnectedNodes;
        protected Int32[] _ConnectedNodes;
        protected Int32 _BodyId;
        protected Int32 _PartId;
        protected Int32 _ID;
        protected UInt32 _Topo_ID;
        /// <summary>
        /// Set in the constructor from the body matching _BodyId; stays null when no body has that
        /// ID.
        /// </summary>
        protected ShellSectionDataStructure _UnderlyingShellSectionDataStructure; // Will be null unless the element is actually a shell element.
        #endregion Protected Member Variables

        #region Constructors

        public DAElementClass_Base( GeometryMeshDataClass parent, Int32 Type, Int32 BodyID, Int32 PartID, Int32 ID, UInt32 TopoID )
        {
            _ParentMesh = parent;
            _Type = Type;
            _BodyId = BodyID;
            _PartId = PartID;
            _ID = ID;
            _Topo_ID = TopoID;
            // Needs _ParentMesh and _BodyId already assigned, so it must stay after them.
            _UnderlyingShellSectionDataStructure = ShellSectionData();
        }

        #endregion Constructors

        #region Internal Functions

        /// <summary>
        /// Function  setType( int  Type )
        /// This Function is used from Unmanaged C++ Code to set the type
        /// Arguments : int  Type - the integer  defining type to set
        /// </summary>
        internal void setType(Int32 newVal)
        {
            _Type = newVal;
        } // setType()

        internal void setParent( GeometryMeshDataClass parent )
        {
            _ParentMesh = parent;
        } // setParent()

        /// <summary>
        /// Function  setConnectivity(IntPtr Connectivity, Int32 iSize)
        /// This Function is used from Unmanaged C++ Code to
        /// Arguments : IntPtr Connectivity the array of connectivity
        /// Int32 iSize  the size of the array of connectivity
        /// </summary>
        internal void setConnectivity(IntPtr connectivity, Int32 size)
        {
            // The count and array are replaced together so NodeCount always matches the array
            // length.
            _NoOfConnectedNodes = size;
            _ConnectedNodes = null;
            _ConnectedNodes = new Int32[size];
            // Copies exactly size Int32 values from unmanaged memory; the pointer must address at
            // least that many.
            System.Runtime.InteropServices.Marshal.Copy(connectivity, _ConnectedNodes, 0, size);

            // For types 30 and 31 (both shown as "Beam") the last connected node is flagged as the
            // orientation node; size 0 would index out of range here.
            if (_Type == 30 || _Type == 31)
            {
                // The node must already exist in the parent mesh when connectivity is set.
                _ParentMesh.NodeById(_ConnectedNodes[size - 1]).setIsOrientationNode(true);
            }

        } // setConnectivity()

        /// <summary>
        /// Function  ShellSectionData()
        /// This function returns the shell section data used in the linear elastic analysis.
        /// </summary>
        private ShellSectionDataStructure ShellSectionData()
        {
            ShellSectionDataStructure theSection = null;
            DABodyClass[] bodies = _ParentMesh.GetBodies();
            // Returns the section of the first body whose ID matches; null if none matches.
            for (uint i = 0; i < bodies.Length; i++)
            {
                if (bodies[i].getID() == _BodyId)
                {
                    theSection = bodies[i].UnderlyingShellSectionDataStructure();
                    return theSection;
                }
            }
            return theSection;
        } // ShellSectionData()

        /// <summary>
        /// Function  getShellThicknessObject()
        /// This function returns the ShellThickness object at that element if there is one.
        /// </summary>
        protected ShellThickness getShellThicknessObject()
        {
            ShellThickness returnShellThickness = null;

            ShellThickness[] shellThickness = _ParentMesh.getHelper().getShellThickness();
            // The first ShellThickness whose scoped elements contain this element's ID wins;
            // entries with a null scope are skipped.
            foreach (ShellThickness st in shellThickness)
            {
                int[] elementsInScope = st.getScopedElements();
                if (elementsInScope != null)
                {
                    foreach (int i in elementsInScope)
                    {
                        if (i == _ID)
                        {
                            return st; // Shell Thickness override found can just exit
                        }
                    }
                }
            }
            return returnShellThickness; // No shell thicknesses were overridden or for the selected element
        } // getShellThicknessObject()

        #endregion Internal Functions

        #region Public Functions

        /// <summary>
        /// Function  TopologyID()
        /// This Function is used elsewhere to get the ID of the Topology this element is attached to.
        /// Returns : UInt32 the topology ID
        /// </summary>
        public UInt32 TopologyID()
        {
            return _Topo_ID;
        } // TopologyID()

        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// Function ConvertTypeNumberToString ( int Type )
        /// This function converts the integer  returned from the geometry mesh interface
        /// to a descriptive string
        /// Arguments : int  Type = that returned from the geometry mesh interface
        /// Return : The type as string
        /// </summary>
        protected String ConvertTypeNumberToString(Int32 Type)
        {
            // Type codes 0 to 18 repeat the same shape names in two bands, so Description cannot
            // tell them apart; 19, 20 and any unlisted code give "Special".
            switch (Type)
            {
                case 0:
                    return "Tetrahedral";
                case 1:
                    return "Hexagonal";
                case 2:
                    return "Wedge";
                case 3:
                    return "Pyramid";
                case 4:
                    return "Triangle";
                case 5:
                    return "Triangle,Shell";
                case 6:
                    return "Quadrilateral";
                case 7:
                    return "Quadrilateral,Shell";
                case 8:
                    return "Line";
                case 9:
                    return "Point";
                case 10:
                    return "Tetrahedral";
                case 11:
                    return "Hexagonal";
                case 12:
                    return "Wedge";
                case 13:
                    return "Pyramid";
                case 14:
                    return "Triangular";
                case 15:
                    return "Triangular,Shell";
                case 16:
                    return "Quadrilateral";
                case 17:
                    return "Quadrilateral,Shell";
                case 18:
                    return "Line";
                case 21:
                    return "EMagLine";
                case 22:
                    return "EMagArc";
                case 23:
                    return "EMagCircle";
                case 24:
                    return "Surface";
                case 25:
                    return "Surface";
                case 26:
                    return "Surface";
                case 27:
                    return "Surface";
                case 28:
                    return "Edge";
                case 29:
                    return "Edge";
                case 30:
                    return "Beam";
                case 31:
                    return "Beam";
                default:
                    return "Special";
            }
        } // ConvertTypeNumberToString()

        #endregion Private Functions
    } // public class DAElementClass_Base

    /// <summary>
    /// Class DAElementClass
    /// This class encapsulates the element class with its various properties
    /// </summary>
    public class DAElementClass : DAElementClass_Base
    {
        #region Constructors

        /// <summary>
        /// Constructor DAElementClass()
        /// </summary>
        public DAElementClass(GeometryMeshDataClass parent, Int32 Type, Int32 BodyID, Int32 PartID, Int32 ID, UInt32 TopoID)
            : base(parent, Type, BodyID, PartID, ID, TopoID)
        {
        } // Constructor DAElementClass()

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Property Description().
        /// This Function is used elsewhere to get the description of the element as a string.
        /// Returns : String representing the description of the element, ie Quadratic Tetrahedral etc...
        /// </summary>
        public String Description
        {
            get
            {
                return ConvertTypeNumberToString(_Type);
            }
        } // Description()

        /// <summary>
        /// Property SectionData().
        /// This Function is used elsewhere to get the section data for the element.
        /// Returns : The section data for this element.
        /// </summary>
        public SectionDataStructure CrossSectionData
        {
            get
            {
                try
                {
                    // Any failure in the lookup, including a body ID with no section data, becomes
                    // a level 1 warning and a null result.
                    return _ParentMesh.getHelper().getSectiondata((uint)_BodyId);
                }
                catch
                {
                    DAAssemblyException.GenerateWarning(1, "Cross Section Data for this DAElement was not found.");
                    return null;
                }
            }
        } // SectionData()

        /// <summary>
        /// Function  ID()
        /// This Function is used elsewhere to get the ID of this element.
        /// Returns : Int32 the element ID
        /// </summary>
        public Int32 Id
        {
            get
            {
                return _ID;
            }
        } // ID()

        /// <summary>
        /// Property NoOfConnectedNodes().
        /// This Function is used elsewhere to get the total number of required
        /// nodes that this element contains.
        /// Returns : Int32 representing the total number of nodes used to describe this element
        /// ie Quadratic Tetrahedron has 10 nodes in total.
        /// </summary>
        public int NodeCount
        {
            get
            {
                return _NoOfConnectedNodes;
            }
        } // NoOfConnectedNodes()

        /// <summary>
        /// Function  Thickness()
        /// This Function is used elsewhere to get the thickness of the shell element.If this is not a shell element then an error will return.
        /// Returns : Double the element thickness
        /// </summary>
        public Double ElementThickness
        {
            get
            {
                try
                {
                    // A non-shell element has a null section, so this throws and the catch returns
                    // 0.0 with a level 2 warning instead of raising an error.
                    double thickness = _UnderlyingShellSectionDataStructure.Thickness();
                    ShellThickness st = getShellThicknessObject();
                    if (st != null)
                    {
                        // A scoped ShellThickness overrides the section thickness, evaluated over
                        // this element's connected nodes.
                        thickness = st.OverRidingThickness(_ParentMesh, _ConnectedNodes);
                    }
                    return thickness;
                }
                catch
                {
                    DAAssemblyException.GenerateWarning(2, "Element Thickness for this DAElement was not found.");
                    return 0.0;
                }
            }
        } // Thickness()

        #endregion Properties

        #region Functions

        /// <summary>
        /// Function  NodeIds()
        /// This Function is used elsewhere to get the IDs of the nodes used to define this element.
        /// For the value of the node z() , x(), y() - it is neccessary to loop across the underlying
        /// mesh object to get the node values for each node contained within this element.
        /// If you require nodes for a particular body, then it is better to loop across the supplied 
        /// body nodes instead and check against the element nodes. (see DABodyClass->Nodes())
        /// Returns : Integer [] representing the node IDs
        /// </summary>
        public Int32[] NodeIds()
        {
            if (_ConnectedNodes != null && _ConnectedNodes.Length > 0)
            {
                // Returns the internal array itself, so changes made by the caller alter the
                // element's connectivity.
                return _ConnectedNodes;
            }
            DAAssemblyException.GenerateWarning(2, "No Node Ids could be found for this DAElement.");
            return null;
        } // Nodes()

        /// <summary>
        /// Function  Nodes()
        /// This Function is used elsewhere to get the nodes used to define this element.
        /// Returns : DANodeClass [] representing the nodes
        /// </summary>
        public DANodeClass[] Nodes()
        {
            // Nodes are looked up by ID in the parent mesh; an ID absent from the mesh leaves
            // whatever NodeById yields in that slot.
            if (_NoOfConnectedNodes > 0)
            {
                DANodeClass[] theNodes = new DANodeClass[_NoOfConnectedNodes];
                for (Int32 i = 0; i < _NoOfConnectedNodes; ++i)
                {
                    theNodes[i] = _ParentMesh.NodeById(_ConnectedNodes[i]);
                }
                // The array length equals _NoOfConnectedNodes, which is already positive here, so
                // this check always passes.
                if (theNodes.Length > 0)
                {
                    return theNodes;
                }
                DAAssemblyException.GenerateWarning(2, "No Nodes could be found for this DAElement.");
                return null;
            }
            DAAssemblyException.GenerateWarning(2, "No Nodes could be found for this DAElement.");
            return null;
        } // Nodes()

        /// <summary>
        /// Function  Thickness()
        /// This Function is used elsewhere to get the thickness of the shell element at a node.
        /// If there is a shell offset, this will effect the node thickness.
        /// If this is not a shell element then an error will return.
        /// Returns : Double the element thickness
        /// </summary>
        public Double ElementThicknessAtNode(Int32 NodeId)
        {
            try
            {
                double thickness = _UnderlyingShellSectionDataStructure.Thickness();
                ShellThickness st = getShellThicknessObject();
                if (st != null)
                {
                    // The override is evaluated for the given node; the node is not checked to
                    // belong to this element.
                    thickness = st.OverRidingThicknessByNode(_ParentMesh, NodeId);
                }
                return thickness;
            }
            catch
            {
                DAAssemblyException.GenerateWarning(2, "Thickness At Node for this DAElement was not found.", NodeId.ToString());
                return 0.0;
            }
        } // ThicknessAtNode(Int32 NodeId)

        #endregion Functions

        #region Deprecated Functions

        /// <summary>
        /// Function Type().
        /// This Function is used elsewhere to get an integer vlaue
        /// representing the type.Its better to use the Description()
        /// Returns : Int32 representing the type
        /// </summary>
        public Int32 Type()
        {
            // Each deprecated member logs through GenerateDeprecateWarning before delegating to
            // its replacement, so the replacement's own warnings follow the notice.
            String theDes = "To obtain a Description of an element from the DAElement class, use DAElement.Description.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return _Type;
        } // Type()

        /// <summary>
        /// Function  SectionData()
        /// This Function is used elsewhere to get the section data for the element.
        /// Returns : The section data for this element.
        /// </summary>
        public SectionDataStructure SectionData()
        { 
            String theDes = "To obtain the Cross Section Data of an element from the DAElement class, use DAElement.CrossSectionData.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return CrossSectionData;
        } // SectionData()

        /// <summary>
        /// Function NodeIds().
        /// This Function is used elsewhere to get the IDs of the nodes used to define this element.
        /// For the value of the node z() , x(), y() - it is neccessary to use DABodyClass->Nodes()
        /// Returns : Integer [] representing the node IDs
        /// </summary>
        public Int32[] getNodeIDs()
        {
            String theDes = "To obtain the Node Ids of an element from the DAElement class , use DAElement.NodeIds().";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return NodeIds();
        } // getNodeIDs()
        
        /// <summary>
        /// Function  ID()
        /// This Function is used elsewhere to get the ID of this element.
        /// Returns : Int32 the element ID
        /// </summary>
        public Int32 ID()
        {
            String theDes = "To obtain the Element Id of an element from the DAElement class, use DAElement.Id.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return Id;
        } // ID()

        /// <summary>
        /// Function  NoOfConnectedNodes().
        /// This Function is used elsewhere to get the total number of required
        /// nodes that this element contains.
        /// Returns : Integer   representing the total number of nodes used to describe this element
        /// ie Quadratic Tetrahedron has 10 nodes in total.
        /// </summary>
        public Int32 NoOfConnectedNodes()
        {
            String theDes = "To obtain the Number of Nodes attached to an element from the DAElement class, use DAElement.NodeCount.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return NodeCount;
        } // NoOfConnectedNodes()

        /// <summary>
        /// Function Thickness()
        /// This Function is used elsewhere to get the thickness of the shell element.
        /// This function is superseded by the Thickness( Int32 NodeId ) function.
        /// If this is not a shell element then an error will return.
        /// Returns : Double the element thickness
        /// </summary>
        public Double Thickness()
        {
            String theDes = "To obtain the Thickness of an element from the DAElement class, use DAElement.ElementThickness.";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return ElementThickness;
        } // Thickness()

        /// <summary>
        /// Function Thickness(Int32 NodeId)
        /// This Function is used elsewhere to get the thickness of the shell element at a particular node.
        /// If there is a shell offset, this will effect the node thickness.
        /// If this is not a shell element then an error will return.
        /// Returns : Double the element thickness
        /// </summary>
        public Double Thickness(Int32 NodeId)
        {
            String theDes = "To obtain the Thickness of an element node from the DAElement class, use DAElement.ElementThicknessAtNode( int NodeID ).";
            DAAssemblyException.GenerateDeprecateWarning( theDes );
            return ElementThicknessAtNode( NodeId );
        } // Thickness(Int32 NodeId)

        #endregion Deprecated Functions
    } // public class DAElementClass
}

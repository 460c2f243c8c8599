using System;
using System.Collections.Generic;
using System.Linq;
using Ans.Simulation.DesignAssessmentAssembly;
using Ansys.Common.Interop.AnsStdObjects;
using Ansys.Common.Interop.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly
{
	/// <summary>
	/// Stores one attribute's entry value, units and geometry scope; the element and node lists are
	/// filled from the scope and can grow by walking mesh connectivity.
	/// </summary>
	public class AttributeClass_Base
	{
		#region Constants
		protected DesignAssessment _Parent;
		#endregion Constants

		protected ValueStructureClass _EntryValue;
		protected UnitTypes _ResultUnitsType;
		protected int[] _GeometryMeshDataID;
		protected string _Name;
		protected bool _HasGeometrySelection;

		private string _ScopingID;
		private string _ScopingType;

		protected List<int> _SelectedNodes;
		protected List<int> _SelectedElements;
		private GeometryScopeDataClass _GeometryScope;

		#region Constructors
		/// <summary>
		/// Default Constructor for the class
		/// </summary>
		public AttributeClass_Base( DesignAssessment Parent )
		{
			this._Parent = Parent;
			_EntryValue = new ValueStructureClass();
			_ResultUnitsType = new UnitTypes();
			_GeometryMeshDataID = null;
			_Name = "";
			_HasGeometrySelection = false;
			_ScopingID = "";
			_ScopingType = "";
			this._GeometryScope = null;
			this._SelectedNodes = new List<int>();
			this._SelectedElements = new List<int>();
		}
		#endregion Constructors

		#region Functions

		// ##### Miscellaneous #####
		internal void setParent( DesignAssessment Parent )
		{
			this._Parent = Parent;
		}
		
		#region protected functions
		/// <summary>
		/// Type must be exactly "double", "int" or "string"; an unknown type with a non-empty value
		/// warns and stores 0, and an unknown type with an empty value leaves the entry untouched.
		/// </summary>
		internal void SetEntryValue( string Value, string Type )
		{
			if( Type == "double" )
			{
				// Convert uses the thread culture, which Controller.Init sets to en-US, so "1.5"
				// reads as 1.5.
				double Val = System.Convert.ToDouble( Value );
				this._EntryValue.setValue( Val );
			}
			else if( Type == "int" )
			{
				int Val = System.Convert.ToInt32( Value );
				this._EntryValue.setValue( Val );
			}
			else if( Type == "string" )
			{
				this._EntryValue.setValue( Value );
			}
			else if( Value != "" )
			{
				DAAssemblyException.GenerateWarning( 1, 
					"Could not find valid value type from Attibute Group in CAERep. Valid Types are: " + 
					"double, int, string" );
				this._EntryValue.setValue( 0 );
			}
		}

		internal int[] getSelectedElementTopologyIDs()
		{
			return this._GeometryMeshDataID;
		}

		internal void setName( string newName )
		{
			this._Name = newName;
		}
		#endregion protected functions
		#endregion Functions

		#region Functions
		// ##### Define DesignAssessment Fixed Attributes #####

		internal void setGeometryMeshDataID( string[] vals )
		{
			// An empty array leaves both the ID array and the selection flag as they were.
			if( vals.Length > 0 )
			{
				_GeometryMeshDataID = new int[ vals.Length ];
				for( int i = 0; i < vals.Length; i++ )
				{
					_GeometryMeshDataID[ i ] = System.Convert.ToInt32( vals[ i ] );
				}
				this._HasGeometrySelection = true;
			}
		}

		#endregion Functions

		#region Functions
		/// <summary>
		/// Set the Result Units from a String, the conversion will be handled intrinsically
		/// </summary>
		/// <param name="ResultUnits">
		/// String of the Units Type from the list: 
		///		{"Temperature", "Length", "Velocity", "Force", "Pressure", "Energy", "Power", "Density",
		///		"Mass", "Stress", "Heat", "HeatFlux", "HeatCoefficient", "HeatRate", "Dimensionless"}
		/// </param>
		public void SetResultUnitsType( string ResultUnits )
		{
			this._ResultUnitsType.set( ResultUnits );
		}

		public bool Equals( AttributeClass obj )
		{
			// this can never be null inside an instance method, so only obj is really tested.
			if( this == null || obj == null ) return false;

			// check name
			if( ! this._Name.Equals( obj._Name ) )
				return false;

			// check Units
			if( ! this._ResultUnitsType.Equals( obj._ResultUnitsType ) )
				return false;

			// Check geometryselction
			if( this._HasGeometrySelection.Equals( obj._HasGeometrySelection ) != true )
				return false;
			
			// Check scopingid
			if( this._ScopingID.Equals( obj._ScopingID ) != true )
				return false;

			// Compare ValueStructures
			if( this._EntryValue != null && obj._EntryValue != null )
			{
				// The entry value is compared only when both sides have one; if either is null,
				// that part is skipped.
				if( this._EntryValue.Equals( obj._EntryValue ) != true )
					return false;
			}

			return true;
		}

		// Save to file
		public int Save( System.IO.BinaryWriter Writer )
		{
			int Success = 1;

			// Write Name and length
			Writer.Write( this._Name.Length );
			// BinaryWriter.Write(string) already writes its own length prefix, so the separate int
			// before it is a second length that Resume reads and throws away.
			Writer.Write( this._Name );

			// Write Units
			Writer.Write( (int)this._ResultUnitsType.get() );

			// Write GeometryScoping Vector
			Writer.Write( this._HasGeometrySelection );
			
			// Write ScopingID and length
			Writer.Write( this._ScopingID.Length );
			Writer.Write( this._ScopingID );

			// Write ValueStructure
			Success = this._EntryValue.Save( Writer );
			
			// return Success/Failure
			return Success;
		}

		// Resume to RAM from file
		public int Resume( System.IO.BinaryReader Reader )
		{
			int Success = 1;
			int Size = 0;
			string aString = "";
			bool aBool = false;

			// Read AttributeName 
			Size = Reader.ReadInt32();
			// Read order has to mirror Save exactly: name length, name, units, selection flag,
			// scope length, scope ID, then the value structure.
			aString = Reader.ReadString();
			this._Name = aString;

			// Read Units
			Size = Reader.ReadInt32();
			this._ResultUnitsType.set( Size );

			// Read HasGeometrySelection
			aBool = Reader.ReadBoolean();
			this._HasGeometrySelection = aBool;

			// Read ScopingID
			Size = Reader.ReadInt32();
			aString = Reader.ReadString();
			this._ScopingID = aString;

			// Read ValueStructure
			Success = this._EntryValue.Resume( Reader );
			
			// return Success/Failure
			return Success;
		}
		#endregion Functions

		#region ScopeSelection
		// New GeometryScope Items
		internal void setScopeID( string scopingID )
		{
			// The scope reader is opened on the caerep path, used to refill both lists, then
			// destroyed, so it lives only for the length of this call.
			this._ScopingID = scopingID;
			// instantiate GeometryScopeData
			this._GeometryScope = new GeometryScopeDataClass( this._Parent.Helper.getCaeRepPath() );
			
			// reset the _SelectedNodes and _SelectedElements variables
			this._SelectedNodes = new List<int>();
			// Both lists are rebuilt from scratch, so IDs added earlier through node or element
			// expansion are dropped.
			this._SelectedElements = new List<int>(); 
			
			// populate the selected elements and nodes
			PopulateSelectedElements();
			PopulateSelectedNodes();

			// destroy the GeomScope
			this._GeometryScope.DestroyGeometryScopeDataClass();
			this._GeometryScope = null;

			// set geometry selection flag to true
			this._HasGeometrySelection = true;
		}
		
		private void PopulateSelectedElements()
		{
			// Finds topology ids for the selection from the da file
			uint[] elementIDs = this._GeometryScope.GetElementIDsForScope( this._ScopingID );
			
			// If selected elements are found (i.e. not a node or edge scope)
			if( elementIDs.Length > 0 )
			{
				// Create a HashSet to ensure no duplicate values
				HashSet<int> temp = new HashSet<int>();
				// The uint IDs are cast to int, and the HashSet removes duplicates but does not
				// keep the original order.
				for( int i = 0; i < elementIDs.Length; i++ )
				{
					temp.Add( ( int )elementIDs[ i ] );
				}

				// Assign IDs to storage List
				this._SelectedElements = temp.ToList<int>();
			}
		}
		private void PopulateSelectedNodes()
		{	
			// Finds topology ids for the selection from the da file
			uint[] nodeIDs = this._GeometryScope.GetNodeIDsForScope( this._ScopingID );
			
			// If selected nodes are found (i.e. not an element or edge scope)
			if( nodeIDs.Length > 0 )
			{
				// Create a HashSet to ensure no duplicate values
				HashSet<int> temp = new HashSet<int>();
				for( int i = 0; i < nodeIDs.Length; i++ )
				{
					temp.Add( ( int )nodeIDs[ i ] );
				}

				// Assign IDs to storage List
				this._SelectedNodes = temp.ToList<int>();
			}
		}

		/// <summary>
		/// Contains makes each add a linear scan, so expanding a large selection costs quadratic
		/// time.
		/// </summary>
		protected void AddToSelectedNodes(int NodeID)
		{
			if( !this._SelectedNodes.Contains( NodeID ) )
			{
				// add id to list of nodes
				this._SelectedNodes.Add( NodeID );
			}
		}
		protected void AddToSelectedElements( int ElementID )
		{
			if( !this._SelectedElements.Contains( ElementID ) )
			{
				// add id to list of elements
				this._SelectedElements.Add( ElementID );
			}
		}

		#endregion ScopeSelection
	} // class AttributeClass_Base

	// AttributeClass interface
	/// <summary>
	/// AttributeClass
	///		Attribute class designed as a storage struct for information contained within a 
	///		Design Assessment Attribute node
	/// </summary>
	public class AttributeClass: AttributeClass_Base
	{
		#region Constructors
		public AttributeClass( DesignAssessment Parent ): base( Parent )
		{
		}
		#endregion Constructors
		
		#region Functions

		// ### Public Methods ###

		#region Attribute Properties

		/// <summary>
		/// Obtain the Name of the Attribute class
		/// </summary>
		/// <returns>
		/// String of the Name of the Attribute
		/// </returns>
		public string AttributeName 
		{
			get
			{
				return this._Name;
			}
		}
		/// <summary>
		/// Obtain the Number of Selected Elements from the Attribute class
		/// </summary>
		/// <returns>
		/// Number of Selected Elements in the Attribute
		/// Return 0 if there are no selected elements
		/// </returns>
		public int SelectedElementCount 
		{
			get
			{
				// Without a geometry selection every count is 0 and a warning is raised.
				if( !_HasGeometrySelection )
				{
					DAAssemblyException.GenerateWarning( 0x02, 
						"This Attribute has no Geometry Selection." );
					return 0;
				}
				// The lists are created in the constructor and replaced only with new lists, so
				// this null branch is not reached through the shown code.
				if( _SelectedElements == null )
				{
					// try and sync the values...
					this.SelectedElements();
					if( _SelectedElements == null )
					{	
						return 0; // default to 0
					}	
				}
				return _SelectedElements.Count;
			}
		}
		/// <summary>
		/// Obtain the Number of Selected Nodes from the Attribute class
		/// </summary>
		/// <returns>
		/// Number of Selected Nodes in the Attribute
		/// </returns>
		public int SelectedNodeCount
		{
			get
			{
				if( !_HasGeometrySelection )
				{
					DAAssemblyException.GenerateWarning( 0x02, 
						"This Attribute has no Geometry Selection." );
					return 0;
				}
				if( _SelectedNodes == null )
				{
					// try and sync the values...
					this.SelectedNodes();
					if( _SelectedNodes == null )
					{	
						return 0; // default to 0
					}	
				}
				return _SelectedNodes.Count;
			}
		}
		/// <summary>
		/// Obtain the Value for the Attribute class as an int
		/// </summary>
		/// <returns>
		/// Value as an Int
		/// </returns>
		public int ValueAsInt
		{
			get
			{
					return _EntryValue.ValueInt;
			}
		}
		
		/// <summary>
		/// Obtain the Value for the Attribute class as a double
		/// </summary>
		/// <returns>
		/// Value as a double
		/// </returns>
		public double ValueAsDouble
		{
			get
			{
					return _EntryValue.ValueDouble;
			}
		}

		/// <summary>
		/// Obtain the Value for the Attribute class as a string
		/// </summary>
		/// <returns>
		/// Value as a string
		/// </returns>
		public string ValueAsString
		{
			get
			{
					return _EntryValue.ValueString;
			}
		}

		/// <summary>
		/// Obtain the earlier set Display Unit for the Attribute class as a String
		/// Default value is "As Defined"
		/// </summary>
		/// <returns>
		/// Display Units as a String
		/// </returns>
		public string DisplayUnits
		{
			get
			{
					return _ResultUnitsType.getString();
			}
		}

		/// <summary>
		/// Obtain the Selected Elements for the Attribute class
		/// </summary>
		/// <returns>
		/// Array of DAElementClass objects that are selected
		/// Null if there is no geometryselection
		/// or there are no valid corresponding elements
		/// </returns>
		public DAElementClass[] SelectedElements()
		{
			if( !_HasGeometrySelection )
			{
				DAAssemblyException.GenerateWarning( 0x02, 
					"This Attribute has no Geometry Selection." );
				
				return null;
			}

			// If the selected element list is empty (because a node scope has been used),
			// Iterate through the list of selected nodes and add them to the element list
			if( this.SelectedElementCount <= 0 && this.SelectedNodeCount > 0 )
			{
				// Iterate through selected nodes
				for( int n = 0; n < this._SelectedNodes.Count; n++ )
				{
					// Obtain node object
					DANodeClass tempNode = this._Parent.MeshData.NodeById( this._SelectedNodes[n] );
					// Get node's connected elements
					int[] connectedElements = tempNode.ConnectedElementIds();
					// add to storage list
					for( int e = 0; e < connectedElements.Length; e++ )
					{
						this.AddToSelectedElements( connectedElements[ e ] );
					}
				}
			}

			if( _SelectedElements != null && _SelectedElements.Count > 0 )
			{
				// Elements are looked up through the parent's mesh, so the parent has to be set
				// before this is called.
				return this._Parent.MeshData.ElementsByIds( this._SelectedElements.ToArray() );
			}
			else
			{
				DAAssemblyException.GenerateWarning( 0x02, 
					"This Attribute has no Selected Elements." );
				
				return null;
			}
		}
		/// <summary>
		/// Obtain the Selected Nodes for the Attribute class
		/// </summary>
		/// <returns>
		/// Array of DANodeClass objects that are selected
		/// Null if there is no geometryselection
		///	or there are no valid corresponding nodes
		///		NB does not interpolate the location of edge selections
		/// </returns>
		public DANodeClass[] SelectedNodes()
		{
			if( !_HasGeometrySelection )
			{
				DAAssemblyException.GenerateWarning( 0x02, 
					"This Attribute has no Geometry Selection." );
				
				return null;
			}

			// If the selected node list is empty (because an element scope has been used),
			// Iterate through the list of selected elements and add them to the node list
			if( this.SelectedNodeCount <= 0 && this.SelectedElementCount > 0 )
			{
				// Iterate through selected elements
				for( int e = 0; e < this._SelectedElements.Count; e++ )
				{
					// Obtain element object
					DAElementClass tempElement = this._Parent.MeshData.
						ElementById( this._SelectedElements[e] );
					// Get element's contained nodes
					int[] containedNodes = tempElement.NodeIds();
					// add to storage list
					for( int n = 0; n < containedNodes.Length; n++ )
					{
						this.AddToSelectedNodes( containedNodes[ n ] );
					}
				}
			}
			
			if( _SelectedNodes != null && _SelectedNodes.Count > 0 )
			{
				return this._Parent.MeshData.NodesByIds( _SelectedNodes.ToArray() );
			}
			else
			{
				DAAssemblyException.GenerateWarning( 0x02, 
					"This Attribute has no Selected Nodes." );
				
				return null;
			}
		}

		#endregion Attribute Properties

		#region Obsolete methods
		/// <summary>
		/// Obtain the Name of the Attribute class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use Attribute.AttributeName instead.
		/// </summary>
		/// <returns>
		/// String of the Name of the Attribute
		/// </returns>
		public string Name()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Name of the " +
					"Attribute class, use Attribute.AttributeName." );
			
			return this.AttributeName;
		}
		/// <summary>
		/// Obtain the Value for the Attribute class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use Attribute.ValueAsDoube, Attribute.ValueAsString or Attribute.ValueAsInt instead.
		/// </summary>
		/// <returns>
		/// ValueStructureObject that contains the value of the Attribute
		/// </returns>
		public ValueStructureClass Value()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Value for the " +
					"Attribute class, use Attribute.ValueAsDouble." );
			
			return _EntryValue;
		}
		/// <summary>
		/// Obtain the Number of Selected Elements from the Attribute class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use Attribute.SelectedElementCount instead.
		/// </summary>
		/// <returns>
		/// Number of Selected Elements in the Attribute
		/// </returns>
		public int getNoOfSelectedElements()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Number of Selected Elements " +
					"from the Attribute class, use Attribute.SelectedElementCount." );
			
			return this.SelectedElementCount;
		}
		/// <summary>
		/// Obtain the Selected Elements from the Attribute class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use Attribute.SelectedElements() instead.
		/// </summary>
		/// <returns>
		/// Array of Selected Elements in the Attribute
		/// </returns>
		public DAElementClass[] getSelectedElements()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Selected Elements " +
					"from the Attribute class, use Attribute.SelectedElements()." );
			
			return this.SelectedElements();
		}
		/// <summary>
		/// Obtain the Number of Selected Nodes from the Attribute class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use Attribute.SelectedNodeCount instead.
		/// </summary>
		/// <returns>
		/// Number of Selected Nodes in the Attribute
		/// </returns>
		public int getNoOfSelectedNodes()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Number of Selected Nodes " +
					"from the Attribute class, use Attribute.SelectedNodeCount." );
			
			return this.SelectedNodeCount;
		}
		/// <summary>
		/// Obtain the Selected Nodes from the Attribute class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use Attribute.SelectedNodes() instead.
		/// </summary>
		/// <returns>
		/// Array of Selected Nodes in the Attribute
		/// </returns>
		public DANodeClass[] getSelectedNodes()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Selected Nodes " +
					"from the Attribute class, use Attribute.SelectedNodes()." );
			
			return this.SelectedNodes();
		}
		#endregion Obsolete methods

		#endregion Functions
	} // class AttributeClass
}

using System;
using System.Collections.Generic;
using System.Linq;
using Ans.Simulation.DesignAssessmentAssembly;


//	The following is a a DataStructure
namespace Ans.Simulation.DesignAssessmentAssembly
{
	/// <summary>
	/// Storage class designed to contain all mesh level results for a given element
	/// </summary>
	public class ElementResultStructureClass
	{
		/// <summary>
		/// A NodalValueClass object that contains all the local node data for the element
		/// </summary>
		private List<NodalValueClass> _Value = new List<NodalValueClass>();
		/// <summary>	
		/// A list of NodeIDs that correspond to the values in the NodalValueClass
		/// </summary>
		private List<int> _NodeID = new List<int>();

		/// <summary>
		/// Default Constructor for the class
		/// </summary>
		public ElementResultStructureClass()
		{
		}

		/// <summary>
		/// Pre-populates the structure with NumberOfComponents Zeroed components for each node.
		/// </summary>
		/// <param name="MeshData">
		/// The GeometryMeshData needs to contain the element result for the given element, so it can be extract the NodeIDs
		/// </param> 
		/// <param name="ElementID">
		/// This is the element the extractor will be looking for in the MeshData
		/// </param> 
		/// <param name="NumberOfComponents">
		/// This is the value the NodalValueClass constructor, not the computed number of components in the given result
		/// </param> 
		public ElementResultStructureClass( GeometryMeshDataClass MeshData, int ElementID, int NumberOfComponents )
		{
			DAElementClass targetElement = MeshData.ElementById( ElementID );
			// A missing element gets a single value slot under node ID -1, and GetNodePosition
			// maps -1 to slot 0.
			if( targetElement == null ) // then element not found, populate with a single NodalValue, ID == -1;
			{
				this._Value.Add( new NodalValueClass(NumberOfComponents) );
				this._NodeID.Add( -1 );
			}
			else
			{
				DANodeClass[] nodes = targetElement.Nodes();

				for( int i = 0; i != nodes.Length; ++i )
				{
					this._Value.Add( new NodalValueClass(NumberOfComponents) );
					this._NodeID.Add( nodes[i].Id );
				}
			}
		}

		/// <summary>
		/// Sets a given NodalValueClass object corresponding to a given NodeID.
		/// </summary>
		/// <param name="NodeID">
		/// NodeID is the NodeID of the NodalValueClass object to set
		/// </param> 
		/// <param name="newNodeResultStructureClass">
		/// This is the new NodalValueClass object for the node
		/// </param> 
		public void SetElementResult( int NodeID, NodalValueClass newNodeResultStructureClass )
		{
			// An unknown NodeID makes the position -1, and the indexer throws
			// ArgumentOutOfRangeException.
			this._Value[GetNodePosition( NodeID ) ] = newNodeResultStructureClass;
		}

		/// <summary>
		/// Obtains a NodalValueClass corresponding to a given NodeID.
		/// </summary>
		/// <param name="NodeID">
		/// NodeID is the NodeID of the NodalValueClass object to obtain
		/// </param> 
		/// <returns>
		/// The NodalValueClass object corresponding to the given NodeID, NULL if it is outside of the array
		/// </returns>
		public NodalValueClass GetResult( int NodeID )
		{	
			int nodePos = GetNodePosition( NodeID );
			if( nodePos > -1 && nodePos < this._Value.Count )
				return this._Value[GetNodePosition( NodeID )];
			else
				return null;
		}

		/// <summary>
		/// Private interface function for Get/Set Result functions, resolves the element node index based on the NodeID
		/// </summary>
		/// <param name="NodeID">	
		/// NodeID is the NodeID of the NodalValueClass object position to obtain
		/// </param> 
		/// <returns>
		/// Integer value of the NodeResultStructure position inside _Value list of NodalValueClass objects
		/// NOTE: Currently will return -1 if the NodeID could not be found!
		/// </returns>
		private int GetNodePosition( int NodeID )
		{
			// -1 always maps to slot 0, even when the element was found and slot 0 belongs to a
			// real node.
			if( NodeID == -1 )
				return 0;

			for( int i = 0; i != this._NodeID.Count; ++i )
			{
				if( this._NodeID[i] == NodeID )
					return i;
			}

			// Callers have to bounds-check this result: GetResult does, SetElementResult does not.
			return -1; // will throw an exception
		}

		/// <summary>
		/// Clears the values stored in the NodalValueClass objects and the node IDs
		/// </summary>
		internal void ClearResults()
		{
			if( this._Value != null && this._Value.Count > 0 )
			{
				foreach( NodalValueClass NodalValue in this._Value )
				{
					NodalValue.ClearResults();
				}
				this._Value.Clear();
			}

			if( this._NodeID != null && this._NodeID.Count > 0 )
				this._NodeID.Clear();
		}

		public bool Equals( ElementResultStructureClass obj )
		{
			if( this == null || obj == null ) return false;

			// check Node IDs
			if( this._NodeID != null && obj._NodeID != null )
			{
				if( this._NodeID.Count == obj._NodeID.Count )
				{
					for(int i = 0; i < this._NodeID.Count; i++)
					{
						if( ! this._NodeID[i].Equals( obj._NodeID[i] ) )
							return false;
					}
				}
				else
				{
					return false;
				}
			}

			// check Values
			if( this._Value != null && obj._Value != null )
			{
				if( this._Value.Count == obj._Value.Count )
				{
					for(int i = 0; i < this._Value.Count; i++)
					{
						if( ! this._Value[i].Equals( obj._Value[i] ) )
							return false;
					}
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		public int Save( System.IO.BinaryWriter Writer, int ElementID )
		{
			int Success = 1;

			// Write ElementID
			Writer.Write( ElementID );
			
			// Write NodalValueClass Counter
			Writer.Write( this._Value.Count );
			
			// Write each NodalValueClass
			for( int i = 0; i != this._Value.Count; ++i )
			{
				// Each value is written together with the node ID at the same index, so the two
				// lists must stay the same length.
				Success = this._Value[i].Save( Writer, this._NodeID[i] );
				if( Success != 1 ) return Success;
			}

			return Success;
		}

		/// <summary>
		/// Resume only appends to the lists, so it is meant for a fresh instance; the element ID
		/// written by Save has to be read by the caller first.
		/// </summary>
		public int Resume( System.IO.BinaryReader Reader, int NumberOfComponents )
		{
			int Success = 1;
			int Size = 0;
			int Amount = 0;

			// Read NumberOfNodalValueClass
			Size = Reader.ReadInt32();
			Amount = Size;
			
			// Read each NodalValueClass
			if( Amount > 0 )
			{
				for(int node = 0; node < Amount; node++)
				{
					// Read NodeID
					Size = Reader.ReadInt32();
					this._NodeID.Add(Size);

					// Create new NodalValue
					NodalValueClass tempNodalValue = new NodalValueClass();
					// new never returns null, so the else branch does not run.
					if( tempNodalValue != null )
					{
						Success = tempNodalValue.Resume(Reader, NumberOfComponents);
						this._Value.Add( tempNodalValue );
					}
					else
						return Success = 0;
					
					if( Success != 1 ) return Success;
				}
			}

			return Success;
		}
	};
}

using System;
using System.Collections.Generic;
using Ansys.Common.Interop.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly
{
	/// <summary>
	/// Owns the ordered list of solutions; Save and Resume write and read a count followed by each
	/// solution in order.
	/// </summary>
	public class SolutionSelectionClass_Base
	{
		#region Constants
		private DesignAssessment _Parent;
		#endregion Constants

		protected List<SolutionClass> _Solutions;

		#region Constructors
		public SolutionSelectionClass_Base( DesignAssessment Parent ) // safety ctor
		{
			this._Parent = Parent;
			this._Solutions = new List<SolutionClass>();
		}
		#endregion Constructors

		#region Functions
		// ##### Add Methods #####
		/// <summary>
		/// Add new solution to a given SolutionSelection
		/// </summary>
		public SolutionClass AddSolution()
		{
			// Create new Solution 
			SolutionClass tempSol = new SolutionClass( this._Parent );
			// Add the new solution to the solutionselection list
			this._Solutions.Add( tempSol );
			// Return the newly created Solution
			return tempSol;
		}
		/// <summary>
		/// Add existing solution to a given SolutionSelection
		/// </summary>
		/// <param name="newSolution">
		/// SolutionClass to be added
		/// </param>
		public void Addsolution( SolutionClass newSolution )
		{
			this._Solutions.Add( newSolution );
		}
		#endregion Functions

		#region Functions
		// Equals
		public bool Equals( SolutionSelectionClass obj )
		{
			// The counts and each solution are compared pairwise by position, so the same
			// solutions in a different order are not equal.
			if( this == null || obj == null ) return false;

			// check solutions
			if( this._Solutions != null && obj._Solutions != null )
			{
				if( this._Solutions.Count == obj._Solutions.Count )
				{
					for(int i = 0; i < this._Solutions.Count; i++)
					{
						if( ! this._Solutions[i].Equals( obj._Solutions[i] ) )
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


		// Save SolutionSelection to file
		public int Save( System.IO.BinaryWriter Writer )
		{
			int Success = 1;

			Writer.Write( this._Solutions.Count );
			if( this._Solutions.Count > 0 )
			{
				foreach( SolutionClass sol in this._Solutions )
				{
					// Stops at the first solution that fails to save and returns its code, which
					// can leave the stream partly written.
					Success = sol.Save( Writer );
					if( Success != 1 )
						return Success;
				}
			}
			return Success;
		}

		// Resume SolutionSelection to RAM from file
		public int Resume( System.IO.BinaryReader Reader )
		{
			int Success = 1;
			int Size = 0;
			int Amount = 0;

			// Resume appends to the existing list instead of replacing it, so resuming into a
			// filled selection keeps the old entries.
			Size = Reader.ReadInt32();
			Amount = Size;
			if( Amount > 0 )
			{
				for( int solNo = 0; solNo < Amount; solNo++ )
				{
					// Create new Solution
					SolutionClass tempSol = AddSolution();
					// AddSolution never returns null, so the else branch does not run.
					if( tempSol != null )
						Success = tempSol.Resume( Reader );
					else
						Success = 0;

					if( Success != 1 )
						return Success;
				}
			}
			return Success;
		}
		#endregion Functions
	};

	public class SolutionSelectionClass: SolutionSelectionClass_Base
	{
		#region Constructors
		public SolutionSelectionClass( DesignAssessment Parent ): base( Parent )
		{
		}
		#endregion Constructors

		#region Functions
		// ##### Public Methods #####
		/// <summary>
		/// Obtain the Number of Solutions from the SolutionSelection class
		/// </summary>
		/// <returns>
		/// Number of Solutions contained in the SolutionSelection
		/// </returns>
		public int SolutionCount 
		{
			get
			{
				return this._Solutions.Count;
			}
		}

		/// <summary>
		/// Obtain the Solutions from a SolutionSelection class
		/// </summary>
		/// <returns>
		/// Array of SolutionClass objects contained within the object
		/// or null on failure
		/// </returns>
		public SolutionClass[] Solutions()
		{
			if( this._Solutions != null && this._Solutions.Count > 0 )
			{
				return this._Solutions.ToArray();
			}
			else
			{
				DAAssemblyException.GenerateWarning( 0x02, 
					"No Solutions were found in this SolutionSelection." );
				
				return null;
			}
		}

		/// <summary>
		/// Obtain a Solution from a DesignAssessment class
		/// </summary>
		/// <param name="Row">
		/// Row of the SolutionClass in the Solution List
		/// </param>
		/// <returns>
		/// SolutionClass at the given indice in the list 
		/// or null error
		/// </returns>
		public SolutionClass SolutionByRow( int Row )
		{
			// Rows are 1-based: Row 1 maps to index 0, and Row 0 or a negative row warns and
			// returns null.
			if( Row < 1 )
			{
				DAAssemblyException.GenerateWarning( 0x01, 
					"The Solution Row specified is not valid, this must be a minimum of 1.", 
					Row.ToString() );
				return null;
			}

			SolutionClass returnSol;
			try
			{
				returnSol = this._Solutions[ Row - 1 ];
			}
			catch
			{
				DAAssemblyException.GenerateWarning( 0x01, 
					"The Row specified references outside of the Solutions array.",
					Row.ToString() );
				returnSol = null;
			}
			return returnSol;
		}

		#region Obsolete Methods
		/// <summary>
		/// Obtain the Number of Solutions from the SolutionSelection class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use SolutionSelection.SolutionCount instead.
		/// </summary>
		/// <returns>
		/// Number of Solutions contained in the SolutionSelection
		/// </returns>
		public int NoOfSolutions()
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain the Number of Solutions from the " +
					"SolutionSelection class, use SolutionSelection.SolutionCount." );

			return this.SolutionCount;
		}

		/// <summary>
		/// Obtain a Solution from a SolutionSelection class
		/// THIS FUNCTION IS DEPRECATED.
		/// Please use SolutionSelection.Solutions[ /*the corresponding row from the xml*/ 0 ] or
		/// SolutionSelection.SolutionByRow( /*the corresponding row from the xml for the desired Solution */ )
		/// </summary>
		/// <param name="index">
		/// Zero based index of the SolutionClass in the Solution List
		/// </param>
		/// <returns>
		/// SolutionClass at the given indice in the list
		/// or null on error
		/// </returns>
		public SolutionClass Solution( int index )
		{
			DAAssemblyException.GenerateDeprecateWarning(
					"To obtain a Solution at position index from the " +
					"SolutionSelection class, use SolutionSelection.Solutions()" + 
					" and reference an index within the returned array, " + 
					"or use SolutionSelection.SolutionByRow( int Row )." );

			SolutionClass returnSol;
			try
			{
				returnSol = this._Solutions[ index ];
			}
			catch
			{
				DAAssemblyException.GenerateWarning( 0x01, "The index specified references outside of the Solutions array.",
					index.ToString() );
				returnSol = null;
			}
			return returnSol;
		}
		#endregion Obsolete Methods

		#endregion Functions
	} // class SolutionSelectionClass

}

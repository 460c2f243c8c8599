using Ansys.Common.Interop.DesignAssessmentAssembly;

namespace Ans.Simulation.DesignAssessmentAssembly
{
	// DABody declaration
	public class DABodyClass
	{
		/// <summary>
		/// Stores a body's ID and part ID, together with its shell section data.
		/// </summary>
		private uint _ID;
		private uint _PartID;
		/// <summary>
		/// A variable that specifies the structure of the shell section metrics (e.g. shell thickness and symmetric behavior specification),
		/// if present.
		/// </summary>
		ShellSectionDataStructure _ShellSectionDataStructure;

		public DABodyClass()
		{
			_ShellSectionDataStructure = new ShellSectionDataStructure( 0.0 );
		}

		public DABodyClass( uint id, uint pid )
		{
			_ID = id;
			_PartID = pid;
			_ShellSectionDataStructure = new ShellSectionDataStructure( 0.0 );
		}
		
		public void setShellSectionDataStructure( double val )
		{ 
			this._ShellSectionDataStructure.Init( val );
		}
		public ShellSectionDataStructure UnderlyingShellSectionDataStructure()
		{
			return _ShellSectionDataStructure;
		}

		public uint getID()
		{
			return _ID;
		}
	} // class DABody
}

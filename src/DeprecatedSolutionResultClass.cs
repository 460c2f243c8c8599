using System;
using System.IO;
using Ansys.Common.Interop.CaeSolution;

namespace Ans.Simulation.DesignAssessmentAssembly
{
	/// <summary>
	/// Exposes a solution's result file path and unit system through older accessor names.
	/// </summary>
	public class DeprecatedSolutionResultClass
	{
		private SolutionClass _Parent;

		public DeprecatedSolutionResultClass( SolutionClass Parent  )
		{
			this._Parent = Parent;
		}

		/// <summary>
		/// Obtain the Result File Path of a SolutionClass
		/// </summary>
		/// <returns>
		/// Result File Path as a String
		/// </returns>
		public string ResultFilePath()
		{
			return this._Parent.ResultFilePath;
		}

		/// <summary>
		/// THIS FUNCTION IS DEPRECATED
		/// Obtain the Units from the header of a SolutionClass
		/// </summary>
		/// <returns>
		/// Units as an integer (constants are 0 - DAAssemblyConstants.WBUnits.Mks, 
		/// 1 - DAAssemblyConstants.WBUnits.Cgs, 2 - DAAssemblyConstants.WBUnits.Bft)
		/// </returns>
		public int getUnits()
		{
			// The value is the integer of the WBUnits enum, 0 to 2 as listed above.
			return (int)this._Parent._ResultUnits.WBUnits;
		}

	} // class DeprecatedSolutionResultClass
}

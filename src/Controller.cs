using System;
using Ansys.Common.Interop.AnsNmf;
using Ansys.Common.Interop.AnsXmlSerializer;
using Ansys.Common.Interop.AnsWbXml;
using Ansys.Common.Interop.AnsDma;
using Ansys.Common.Interop.DesignAssessmentAssembly;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using IPySE = Microsoft.Scripting.Hosting;
using System.IO;
using System.Threading;
using System.Globalization;

namespace Ans.Simulation.DesignAssessmentAssembly
{
	// DAController (Controller) interface
	public class Controller : MarshalByRefObject, IController
	{
		#region Variables
		/// <summary>
		/// All state is static, so every Controller instance in the AppDomain shares one
		/// assessment, helper and engine.
		/// </summary>
		public static DAAssemblyException DAException;

		// private members...
		private static DesignAssessment _DesignAssessment;
		private static Helper _Helper;
		private static Engine _Engine;

		public static string CaerepPath;
		public static string CaerepDir;

		/// <summary>
		/// path to the solve.out
		/// </summary>
		public static string SolverOut;

		private static bool _IsSolve;
		#endregion Variables
		
		#region Constructors
		public Controller()
		{
		}
		#endregion Constructors
		
		#region Functions
		/// <summary>
		/// Order matters: the post controller is cleared while the assessment still exists, and the
		/// references are nulled only after the engine and helper are uninitialised.
		/// </summary>
		public int UnInit()
		{
			ClearWBPostController();

			_Engine.UnInit();
			_Helper.UnInit();

			_Helper = null;
			_DesignAssessment = null;
			_Engine = null;

			return 1;
		}

		/// <summary>
		/// Interface-Initialization function 
		/// </summary>
		/// <param name="CAERepPath">
		/// full name to the current da.caerep file
		/// </param>
		/// <param name="mesh">
		/// fully specified pointer to the current mesh object
		/// </param>
		/// <param name="assembly">
		/// pointer to the underlying assembly object
		/// </param>
		/// <param name="SolverOutLog">
		/// path to the Solver.Out logfile, one will instantiate this object to set the contexts correctly
		/// </param>
		/// <param name="CallerTypeSolve">
		/// "Solve" when called for a solve, otherwise an evaluation is performed
		/// </param>
		/// <returns>
		/// 1 for success, 0 for failure.
		/// </returns>
		public int Init( string CAERepPath, object mesh, object assembly, string SolverOutLog, string CallerTypeSolve )
		{
			// Force culture used by DesignAssessment to English/US (necessary for meshing vars with SI units)
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			SolverOut = SolverOutLog;
			
			CaerepDir = Path.GetDirectoryName( CAERepPath );
			CaerepPath = CAERepPath;
			
			// Any value other than exactly "Solve" is treated as an evaluation.
			_IsSolve = ( CallerTypeSolve == "Solve" );
			// instantiate Helper
			_Helper = new Helper( CaerepPath, SolverOut, CaerepDir, _IsSolve );
			// check to see if the open process failed (modal window will have displayed the error, just return failure code...)
			if( _Helper.getCaeRepDoc() == null )
				return 0;

			// initiate static exception object
			Controller.DAException = new DAAssemblyException( _Helper );

			// Get the static DebugFileStream from the _Helper for passing into the Engine...
			StreamWriter DebugFile = _Helper._fStream;


			// instantiate Engine
			_Engine = new Engine(CaerepDir, DebugFile);
			// Assign this parent object to the _Engine
			_Engine.putParent( this );

			// instantiate DesignAssessment
			// ! There is an intentional missing step, this constructor builds the majority of _DesignAssessment
			// the full static _DesignAssessment will be built in phase 3 (NamedSelections, AttributeGroups, DAResults).
			Ansys.Common.Interop.AnsStdObjects.IAssemblyMesh IScopeMesh = 
				(Ansys.Common.Interop.AnsStdObjects.IAssemblyMesh)mesh;
			Ansys.Common.Interop.DSPartMgr.IPmAssembly IDSPartMgr = 
				(Ansys.Common.Interop.DSPartMgr.IPmAssembly)assembly;

			_DesignAssessment = new DesignAssessment( IScopeMesh, 
					IDSPartMgr,
					_Helper,
					System.Convert.ToInt32( _Helper.findVal( "SolverUnits" ) )
				);
			
			// ## RESUME FUNCTIONALITY
			// Phase 2.5 -- retrieval of result data from based on whether the DAResult script has been changed
			bool CallResume = true;
			string SolveScriptMod = _Helper.findVal("SolveScriptModified");
			string EvaluateScriptMod = _Helper.findVal("EvaluateScriptModified");
			// Stored results are reused only when findVal returns exactly "false" for both script
			// flags and this is not a solve; any other value, including a missing flag, forces a
			// recalculation.
			if(SolveScriptMod != "false" || EvaluateScriptMod  != "false" || CallerTypeSolve == "Solve")
			{
				// Don't call resume if Solve scripts modified (CleanUp removes result data from xml)
				CallResume = false;
			}
			if(CallResume)
			{
				// Attempt to resume result data from .da file
				int Retrieved = _DesignAssessment.ResumeFromDAFile( CaerepDir );
				// A failed resume falls back to recalculation by passing false on to
				// AddDAResultsFromCAERep.
				if( Retrieved != 1 )
				{ // Recalculate the data if the Resume fails
					CallResume = false;
				}
			}

			// We always want to update the XML's SetupProperties (Named Selections) because
			// we need to make sure they are always in sync with what the user choices in XML
			_DesignAssessment.AddNamedSelectionsFromCAERep();

			// SelectionSetups are refreshed on Evaluate as well as Solve to allow for changes to
			// the underlying geometry being propagated through to SolveAttributes
			// Refresh scopes since the meshing/part may have been updated
			_DesignAssessment.AddSolutionSelectionsFromCAERep();

			// Attribute groups are loaded after named and solution selections, which this ordering
			// keeps.
			_DesignAssessment.AddAttributeGroupsFromCAERep();

			// Refresh the results, passing whether the result data was resumed from the .da file
			_DesignAssessment.AddDAResultsFromCAERep( CallResume );

			return 1;
		}

		public void AssignWBPostController( Object WBPostController )
		{
			_DesignAssessment.AssignWBPostController( WBPostController );
		}

		public void ClearWBPostController()
		{
			_DesignAssessment.ClearWBPostController();
		}

		/// <summary>
		/// Prime the scripting Engine (Pre-Solve)
		/// </summary>
		/// <returns>
		/// 1 for success, 0 for failure.
		/// </returns>
		public int PrimeScript()
		{
			int Success = 1;

			try
			{
				Success = _Engine.Prime( _DesignAssessment );
			}
			catch( Exception e )
			{
				Success = 0;
				DAAssemblyException.GenerateError( e );
			}

			return Success;
		}

		/// <summary>
		/// Run a given resolved script in the scripting Engine (Post-Solve).
		/// If successful:
		///		Populate DesignAssessment result data with returned result values (Post-solve only)
		///		Write DesignAssessment result data to .da file (next to caerep)
		/// </summary>
		/// <param name="ScriptPath">
		/// Path to the resolved script.
		/// </param> 
		/// <returns>
		/// 1 for success, 0 for failure.
		/// </returns>
		public int RunScript(string ScriptPath)
		{
			int Success = 1;
		
			// Setup temp string to hold adjusted file path
			string filepath = ScriptPath.ToString();

			// Start indices for path varaibles
			string symbol = "%"; // For identifying path variables symbols (start and stop indexed between them)
			int NumberOfFlags = 0; // For counting number of symbols: 2 means path variables exists
			int[] index = new int [2]; // To store the indices of the symbols (used in string replacements)

			// Update result script to point variables to the correct path prior to scripting
			string script_path = filepath; // Temporary storage to edit the scripts path
			// Records the positions of the first two '%' characters; any later ones are counted
			// but their positions are ignored.
			for(int i = 0; i < filepath.Length; ++i)
			{
				if(filepath[i].ToString().Contains(symbol))
				{
					if( NumberOfFlags < 2 ) // Make sure no other occurences of symbol are stagnantly in path
						index[NumberOfFlags] = i;
					
					NumberOfFlags++;
				}
			}
			// Counted both symbols
			if(NumberOfFlags > 1)
			{
				// Find symbol result variable inside of start and end symbol
				int firstIndex = index[0];
				int lastIndex = index[1];
				// For "a%X%\b.py" the indices are 1 and 3, so the substring "%X%" is cut down to
				// the name "X".
				int length = lastIndex - firstIndex + 1; //+1 for inclusive
				string EnvironmentVariable = filepath.Substring(firstIndex, length);
				EnvironmentVariable = EnvironmentVariable.Remove(0, 1);
				EnvironmentVariable = EnvironmentVariable.Remove(EnvironmentVariable.Length-1, 1);

				// Environment Variable lookup
				string VariableResult = System.Environment.GetEnvironmentVariable(EnvironmentVariable);

				// If the result is available from an environment call
				if(!String.IsNullOrEmpty(VariableResult))
				{
						string firstScriptOption = "";
						firstScriptOption += filepath.Substring(0, firstIndex);
						// lastIndex+2 skips the closing '%' and the separator that is expected to
						// follow it, and the separator is added back explicitly; a path that ends
						// at the '%' throws, and the catch-less code returns before the try.
						string lastScriptOption = Path.DirectorySeparatorChar + filepath.Substring(lastIndex+2);

						// The substituted path is used only if the file exists; otherwise the
						// original text with '%' in it is run.
						if(File.Exists(firstScriptOption + VariableResult + lastScriptOption))
							script_path = firstScriptOption + VariableResult + lastScriptOption; // set this branch as the scripts path
				}
				else
				{
					//If variable isn't one of the environment variables look for replacements
					if(EnvironmentVariable.ToUpper() == "DAPROGFILES")
					{
						VariableResult = System.Environment.GetEnvironmentVariable("ProgramFiles");
					}
					else if(EnvironmentVariable.ToUpper() == "DANSYSDIR")
					{
						VariableResult = System.Environment.GetEnvironmentVariable("AWP_ROOT182");

						// This first line is the reference for the executing assemblys original location 
						// when running normally, secondary check is an override for if the reference 
						// is being returned to the assemblys shadowdirectories
						string currDir = Directory.GetCurrentDirectory();
						string shadowCorrection = Path.DirectorySeparatorChar + "aisol";
						// When the working directory contains "\aisol" past index 1, the part
						// before it overrides the environment value.
						if( currDir.IndexOf( shadowCorrection ) > 1 )
						{
							VariableResult = currDir.Substring( 0, currDir.IndexOf( shadowCorrection ) );
						}
					}
					else if(EnvironmentVariable.ToUpper() == "DACURRENTPROJ" ||
						EnvironmentVariable.ToUpper() == "DAUSERFILES")
					{
						// From solver directory
						string solverDir = _Helper.SystemDirectory;

						// Keep the path up to and including the "_files" folder
						string refPath = "_files" + Path.DirectorySeparatorChar + "dp";
						if( solverDir.IndexOf( refPath ) > 1 )
						{
							// The +6 keeps "_files" itself: for "C:\p_files\dp0" the result is
							// "C:\p_files".
							VariableResult = solverDir.Substring( 0, solverDir.IndexOf( refPath ) + 6 );
						}
					}

					if( EnvironmentVariable.ToUpper() == "DAUSERFILES" )
					{
						VariableResult = VariableResult + Path.DirectorySeparatorChar + "user_files";
					}

					string firstScriptOption = "";
					firstScriptOption += filepath.Substring(0, firstIndex);
					string lastScriptOption = Path.DirectorySeparatorChar + filepath.Substring(lastIndex+2);
					if(File.Exists(firstScriptOption + VariableResult + lastScriptOption))
						script_path = firstScriptOption + VariableResult + lastScriptOption; // set this branch as the scripts path
				}
			}

			try
			{
				// if solve, always run the script, otherwise only when results are defined
				if( _DesignAssessment.DAResultCount > 0 || _IsSolve )
				{
					// A zero return from the engine skips saving, so the .da file keeps the
					// results of the last successful run.
					Success = _Engine.RunScript( script_path );

					// Create/Update a corresponding .da (DesignAssessment) file
					// containing result data and write to the same dir as the .caerep
					if( Success != 0 )
					{
						Success = _DesignAssessment.SaveToDAFile( CaerepDir );
						if( Success == 0 )
							DAAssemblyException.GenerateError( "Failed to save the result data to the .da file!" );
					}					
				}
			}
			catch( Exception e )
			{
				Success = 0;
				// GenerateError has logged its own errors already; any other cause is logged here.
				if( e.Message != _Helper.getLastError() )
					try { DAAssemblyException.GenerateError( e ); } catch { }
			}
			// The helper is uninitialised after every run, whether the run succeeded or not.
			_Helper.UnInit();
			return Success;
		}
		#endregion Functions

		#region Properties
		public DesignAssessment getDesignAssessment
		{
			get
			{
				return _DesignAssessment;
			}
		}
		public Helper getHelper
		{
			get
			{
				return _Helper;
			}
		}
		#endregion Properties
		#region IDesignAssessment_Methods
	
		public Ansys.Common.Interop.DesignAssessmentAssembly.IHelper Helper()
		{
			return _Helper;
		}
	
		#endregion	
	} // class DAController

} // namespace Ans.Simulation.DesignAssessmentAssembly

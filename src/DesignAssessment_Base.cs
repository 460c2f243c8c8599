/*
 * Builds an in-memory model of a design assessment from values that the Helper reads out of a CAE
 * representation: solution selections, attribute groups, DA results and named selections, each
 * kept in its own collection. DesignAssessment_Base holds this state and the population logic, and
 * DesignAssessment exposes read access through properties, lookup methods and deprecated wrappers
 * that warn before forwarding. DA results can be written to a binary "file.da" and read back
 * later. Resumed records only take effect if ResumeFromDAFile runs before
 * AddDAResultsFromCAERep(true), because AddDAResult looks them up in _DAResultsToResume. The
 * post-processing controller is a COM handle that is released when it is replaced or cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Ans.Simulation.DesignAssessmentAssembly
{
  public class DesignAssessment_Base
  {
	#region Constants
	/// <summary>
	/// Written as the first int of file.da; ResumeFromDAFile skips any file whose first int
	/// differs, so a file written with another value is never resumed.
	/// </summary>
	private const int DA_FILE_VERSION = 5;
	#endregion Constants
	#region Protected Fields
	protected Helper              _Helper;
	protected UnitSystem          _UnitSystem;
	protected GeometryMeshDataClass       _GeometryMeshData;
	protected SortedDictionary<int, AttributeGroupClass> _AttributeGroups;
	protected List<SolutionSelectionClass>          _SolutionSelections;
	/// <summary>
	/// Keyed by the CAE group id; being sorted, SaveToDAFile writes records in ascending id order,
	/// and the index-based lookups in DesignAssessment count positions in that order too.
	/// </summary>
	protected SortedDictionary<int, DAResultClass> _DAResults;
	protected Dictionary<UInt32, NamedSelectionClass>     _NamedSelections;
	protected String _ProjectName               = "";
	#endregion Protected Fields

	#region Private Fields
	/// <summary>
	/// Filled only by ResumeFromDAFile through AddDAResultResumed, and read only by
	/// FindDAResultInResumed when results are added with resuming on.
	/// </summary>
	private SortedDictionary<int, DAResultClass>   _DAResultsToResume;
	private Ansys.Common.Interop.DSPartMgr.IPmAssembly _Assembly;
	private Ansys.Common.Interop.AnsStdObjects.IAssemblyMesh     _AMesh;
	/// <summary>
	/// COM interface held between AssignWBPostController and ClearWBPostController; each releases
	/// the previous handle before dropping it.
	/// </summary>
	private Ansys.Common.Interop.WBPostServer.IWBPostController _WBPost;
	#endregion Private Fields
	
	#region Constructor
	public DesignAssessment_Base(
	  Ansys.Common.Interop.AnsStdObjects.IAssemblyMesh Mesh, 
	  Ansys.Common.Interop.DSPartMgr.IPmAssembly assembly,
	  Helper Helper, int UnitSystem)
	{
	  _Helper = Helper;
	  // The cast only succeeds when the instance is a DesignAssessment; constructing a bare
	  // DesignAssessment_Base throws InvalidCastException here.
	  _Helper.setParent((DesignAssessment)this);
	  _ProjectName = _Helper.findVal("ProjectName");

	  _Assembly = assembly;
	  _AMesh    = Mesh;

	  _UnitSystem          = new UnitSystem(UnitSystem);
	  _GeometryMeshData    = null;
	  _NamedSelections     = new Dictionary<UInt32, NamedSelectionClass>();
	  _AttributeGroups     = new SortedDictionary<int, AttributeGroupClass>();
	  _DAResults           = new SortedDictionary<int, DAResultClass>();
	  _DAResultsToResume   = new SortedDictionary<int, DAResultClass>();
	  _SolutionSelections  = new List<SolutionSelectionClass>();

	  // A failing mesh-data build is routed to DAAssemblyException as a warning and an error, and
	  // _GeometryMeshData keeps the null assigned above.
	  try
	  {
		_GeometryMeshData = new GeometryMeshDataClass(_AMesh, _Assembly, _Helper, UnitSystem);
	  }
	  catch (Exception Error)
	  {
		DAAssemblyException.GenerateWarning(1, "The MeshData object failed.");
		DAAssemblyException.GenerateError(Error);
	  }
	}
	#endregion Constructor

	#region Population Methods
	/// <summary>
	/// Each call appends one new selection and turns every environment id into one solution of it.
	/// Per-environment vectors are indexed by p, while Steps, Substeps and TimePoints are flat
	/// lists, and NumSteps and NumSubsteps give how many entries each environment consumes, in
	/// order.
	/// </summary>
	public void AddSolutionSelectionsFromCAERep()
	{
	  SolutionSelectionClass Selection = AddSolutionSelection();

	  string[] aEnvIDs     = _Helper.findVector("EnvironmentIDs");
	  string[] aEnvTypes   = _Helper.findVector("EnvironmentTypes");
	  string[] aFileNames  = _Helper.findVector("Filenames");
	  string[] aScaleFactors= _Helper.findVector("ScaleFactors");
	  string[] aSingleSets = _Helper.findVector("SingleSets");
	  string[] aStartTimes = _Helper.findVector("StartTimes");
	  string[] aEndTimes   = _Helper.findVector("EndTimes");
	  string[] aNumSteps   = _Helper.findVector("NumSteps");
	  string[] aNumSubsteps= _Helper.findVector("NumSubsteps");
	  string[] aSteps      = _Helper.findVector("Steps");
	  string[] aSubsteps   = _Helper.findVector("Substeps");
	  string[] aTimePoints = _Helper.findVector("TimePoints");
	  string[] aModes      = _Helper.findVector("Modes");
	  string[] aPhases     = _Helper.findVector("Phases");
	  string[] aLCsDataKey = _Helper.findVector("LoadCaseDataKey");
	  string[] aUnits      = _Helper.findChildVector("DASolutionCombination", "Units");

	  // p walks the per-environment vectors; StepsIndex and SubsIndex are running offsets into the
	  // flat lists. Example: NumSteps {2,1} with Steps {1,3,2} gives environment 0 steps 1 and 3,
	  // StepsIndex becomes 2, and environment 1 gets step 2.
	  int p = 0;
	  UInt32 StepsIndex = 0;
	  UInt32 SubsIndex = 0;
	  foreach (String EnvId in aEnvIDs)
	  {
		SolutionClass newSolution = Selection.AddSolution();
		newSolution._EnvironmentID = EnvId;
		// The entry in LoadCaseDataKey is itself the name of another vector, which is fetched and
		// handed to the solution.
		newSolution.AddAdditionalSolutionData(_Helper.findVector(aLCsDataKey[p]));

		newSolution._MultiplicationFactor = Convert.ToDouble(aScaleFactors[p]);
		newSolution._StartTimeFreq        = Convert.ToDouble(aStartTimes[p]);
		newSolution._EndTimeFreq          = Convert.ToDouble(aEndTimes[p]);

		// Only the text "false", in any case, means multiple sets; every other value, including an
		// empty string, means single set.
		if (aSingleSets[p].ToLower() == "false")
		  newSolution._MultipleSets = true;
		else
		  newSolution._MultipleSets = false;

		if (Convert.ToUInt32(aNumSteps[p]) > 0)
		{
		  for (UInt32 j = 0; j < Convert.ToUInt32(aNumSteps[p]); j++)
			newSolution._Steps.Add(Convert.ToUInt32(aSteps[StepsIndex + j]));

		  StepsIndex += Convert.ToUInt32(aNumSteps[p]);
		}
		// TimePoints shares SubsIndex with Substeps, so the two flat vectors must stay parallel:
		// each substep entry has the time point at the same position.
		if (Convert.ToUInt32(aNumSubsteps[p]) > 0)
		{
		  for (UInt32 j = 0; j < Convert.ToUInt32(aNumSubsteps[p]); j++)
		  {
			newSolution._Substeps.Add(Convert.ToUInt32(aSubsteps[SubsIndex + j]));
			newSolution._TimePoints.Add(Convert.ToDouble(aTimePoints[SubsIndex + j]));
		  }

		  SubsIndex += Convert.ToUInt32(aNumSubsteps[p]);
		}

		newSolution._Phase                = Convert.ToDouble(aPhases[p]);
		newSolution._Mode                 = Convert.ToInt32(aModes[p]);
		newSolution.setResultPath(Convert.ToString(aFileNames[p]));
		// Units come from the DASolutionCombination child rather than the top-level vectors, but
		// are still indexed per environment.
		newSolution.setResultUnits(Convert.ToInt32(aUnits[p]));
		newSolution._EnvironmentType.setSimulationType(Convert.ToInt32(aEnvTypes[p]));

		p++;
	  }
	}
	/// <summary>
	/// Each DAAttributeGroup id becomes an int key in _AttributeGroups, and each of its non-null
	/// DAAttribute ids becomes one attribute carrying a name, units, an optional scope and a typed
	/// entry value.
	/// </summary>
	public void AddAttributeGroupsFromCAERep()
	{
	  string[] aDAGroupIDs = _Helper.findDAGroupIDs("DAAttributeGroup");
	  if (aDAGroupIDs.Length > 0)
	  {
		foreach (String AttributeGroupIndex in aDAGroupIDs)
		{
		  string GroupType         = _Helper.findChildValByID(AttributeGroupIndex, "GroupType");
		  string GroupSubType      = _Helper.findChildValByID(AttributeGroupIndex, "GroupSubtype");
		  string GroupName         = _Helper.findChildValByID(AttributeGroupIndex, "GroupName");
		  string[] AttributeIDs    = _Helper.findDAAttributeIDs(AttributeGroupIndex, "DAAttribute");

		  // On a duplicate id AddAttributeGroup reports an error and returns the group already
		  // stored, so if the error call returns, these attributes are appended to that earlier
		  // group.
		  AttributeGroupClass newAttributeGroup = AddAttributeGroup(Convert.ToInt32(AttributeGroupIndex), 
			GroupName, GroupType, GroupSubType);

		  foreach (String Attribute in AttributeIDs)
		  {
			if (Attribute != null)
			{
			  string AttributeValue      = _Helper.findChildValByID(Attribute, "AttributeValue");             
			  string AttributeValueType  = _Helper.findChildValTypeByID(Attribute, "AttributeValue");
			  string DisplayUnits        = _Helper.findChildValByID(Attribute, "DisplayUnits");

			  AttributeClass newAttribute = newAttributeGroup.AddAttribute();
			  newAttribute.SetResultUnitsType(DisplayUnits);
			  newAttribute.setName(_Helper.findChildValByID(Attribute, "AttributeName"));
			  // Convert.ToBoolean yields false for a null string and throws FormatException for
			  // text other than "True" or "False" in any case; only a true value sets the scope.
			  if (Convert.ToBoolean(_Helper.findChildValByID(Attribute, "HasGeometry")))
			  {
				string TreeName = _Helper.findChildValByID(Attribute, "Scope");
				newAttribute.setScopeID(TreeName);
			  }
			  
			  
			  newAttribute.SetEntryValue(AttributeValue, AttributeValueType);
			}
		  }
		}
	  }
	}
	/// <summary>
	/// Each DAResult group becomes a DAResultClass initialised from its child values plus its
	/// attributes, then is stored under its int id. ResumedResults is passed on so AddDAResult can
	/// reuse data read earlier from file.da.
	/// </summary>
	public void AddDAResultsFromCAERep(Boolean ResumedResults)
	{
	  string[] aDAGroupIDs = _Helper.findDAGroupIDs("DAResult");
	  if (aDAGroupIDs.Length > 0)
	  {
		foreach (String DAResultIndex in aDAGroupIDs)
		{
		  string TreeName       = _Helper.findChildValByID(DAResultIndex, "ResultName");
		  string Type           = _Helper.findChildValByID(DAResultIndex, "GroupType");
		  string SubType        = _Helper.findChildValByID(DAResultIndex, "GroupSubtype");
		  string State          = _Helper.findChildValByID(DAResultIndex, "State");
		  string DisplayType    = _Helper.findChildValByID(DAResultIndex, "DisplayType");
		  string DisplayStyle   = _Helper.findChildValByID(DAResultIndex, "DisplayStyle");
		  string DisplayUnits   = _Helper.findChildValByID(DAResultIndex, "DisplayUnits");

		  DAResultClass newResult = new DAResultClass((DesignAssessment)this);
		  if (newResult != null)
		  {
			// The solved flag is a case-sensitive comparison, so only the exact text "Solved"
			// marks the result as solved.
			newResult.Init(TreeName, Type, SubType, State.Equals("Solved"), DisplayType, DisplayStyle, DisplayUnits);

			string[] AttributeIDs   = _Helper.findDAAttributeIDs(DAResultIndex, "DAAttribute");
			foreach (string AttributeIndex in AttributeIDs)
			{
			  if (AttributeIndex != null)
			  {
				string AttributeEntryValue   = _Helper.findChildValByID(AttributeIndex, "AttributeEntryValue");
				string AttributeEntryValType = _Helper.findChildValTypeByID(AttributeIndex, "AttributeEntryValue");
				AttributeClass newAttribute  = newResult.AddAttribute();
				newAttribute.setName(_Helper.findChildValByID(AttributeIndex, "AttributeName"));
				newAttribute.SetEntryValue(AttributeEntryValue, AttributeEntryValType);
			  }
			}
			AddDAResult(Convert.ToInt32(DAResultIndex), newResult, ResumedResults);
		  }
		}
	  }
	}
	/// <summary>
	/// Each NamedSelectionRep id is parsed as a UInt32 key; the caption and scoping values are
	/// passed through unchanged.
	/// </summary>
	public void AddNamedSelectionsFromCAERep()
	{
	  string[] aNamedSelectionRepIndexes = _Helper.findDAGroupIDs("NamedSelectionRep");
	  if (aNamedSelectionRepIndexes.Length > 0)
	  {
		foreach (String NamedSelectionIndex in aNamedSelectionRepIndexes)
		{
		  string Caption          = _Helper.findChildValByID(NamedSelectionIndex, "Caption");
		  string ScopingID        = _Helper.findChildValByID(NamedSelectionIndex, "Scoping");
		  string ScopingType      = _Helper.findChildValByID(NamedSelectionIndex, "ScopingType");

		  AddNamedSelection(Convert.ToUInt32(NamedSelectionIndex), Caption, ScopingID, ScopingType);
		}
	  }
	}
	#endregion Population Methods

	#region Add Methods
	/// <summary>
	/// Returns _AttributeGroups[Id] on both paths: the new group when the id is free, otherwise the
	/// group already stored under it.
	/// </summary>
	AttributeGroupClass AddAttributeGroup(int Id, string Name, string Type, string SubType)
	{
	  if (!_AttributeGroups.ContainsKey(Id))
	  {
		AttributeGroupClass newGroup = new AttributeGroupClass((DesignAssessment)this);
		newGroup.Init(Name, Type, SubType);
		_AttributeGroups.Add(Id, newGroup);
	  }
	  else
	  {
		DAAssemblyException.GenerateError("Can not add duplicate Attribute Group Ids.", 
		  new String[] { Id.ToString(), Name, Type, SubType });
	  }
	  return _AttributeGroups[Id];
	}
	/// <summary>
	/// Every call adds a new selection; nothing here removes or deduplicates them.
	/// </summary>
	SolutionSelectionClass AddSolutionSelection()
	{
	  SolutionSelectionClass Selection = new SolutionSelectionClass((DesignAssessment)this);
	  _SolutionSelections.Add(Selection);
	  return Selection;
	}
	void AddNamedSelection(UInt32 Id, String caption, String scopingID, String scopingType)
	{
	  if (!_NamedSelections.ContainsKey(Id))
	  {
		NamedSelectionClass newSelection = new NamedSelectionClass((DesignAssessment)this, _Helper, Id, 
		  caption, scopingID, scopingType);

		_NamedSelections.Add(Id, newSelection);
	  }
	  else
	  {
		DAAssemblyException.GenerateError("Can not add duplicate Named Selection Ids.", 
		  new String[] { Id.ToString(), caption, scopingID, scopingType });
	  }
	}	
	/// <summary>
	/// The result is stored before any resume handling. When resuming and the new result
	/// IsUpToDate: a saved match with at least one data set is copied in, a saved match with none
	/// clears it, and no match also clears it. A result that is not up to date is left as
	/// initialised, and nothing is resumed when ResumeResults is false.
	/// </summary>
	void AddDAResult(int Id, DAResultClass DAResultObj, Boolean ResumeResults)
	{
	  if (!_DAResults.ContainsKey(Id))
	  {
		_DAResults.Add(Id, DAResultObj);

		if (ResumeResults)
		{
		  DAResultClass SavedDARes = FindDAResultInResumed(Id, DAResultObj);
		  if (DAResultObj.IsUpToDate && SavedDARes != null)
		  {
			if (SavedDARes.DAResultSetCount > 0)
			  _DAResults[Id].CopyDAResult(SavedDARes);
			else 
			  DAResultObj.ClearDAResult();
		  }
		  else if (DAResultObj.IsUpToDate)
			DAResultObj.ClearDAResult();
		}
	  }
	  else
	  {
		DAAssemblyException.GenerateError("Can not add duplicate DAResult Ids.", 
		  new String[] { Id.ToString(), DAResultObj.TreeName, ResumeResults.ToString() });
	  }
	}
	/// <summary>
	/// The first record read for an id is kept and later ones with the same id are ignored; the
	/// return value is true in every case.
	/// </summary>
	Boolean AddDAResultResumed(int Id, DAResultClass DAResultObj)
	{
	  if (!_DAResultsToResume.ContainsKey(Id))
	  {
		_DAResultsToResume.Add(Id, DAResultObj);
	  }
	  return true;
	}
	#endregion Add Methods

	#region Helper Methods
	/// <summary>
	/// An exact id match wins; otherwise the first resumed result, in ascending id order, that
	/// DAResultClass.Equals(obj, true) accepts is returned, or null if none is accepted.
	/// </summary>
	DAResultClass FindDAResultInResumed(int Id, DAResultClass DAResultObj)
	{
	  if (_DAResultsToResume.ContainsKey(Id))
		return _DAResultsToResume[Id];

	  foreach (DAResultClass ResumeDAResultObj in _DAResultsToResume.Values)
	  {
		if (DAResultObj.Equals(ResumeDAResultObj, true))
		  return ResumeDAResultObj;
	  }

	  return null;
	}
	#endregion Helper Methods

	#region Clear Methods
	/// <summary>
	/// The old handle is released before the new one is stored. The cast throws
	/// InvalidCastException if the object does not implement IWBPostController, while null is
	/// accepted and leaves no controller.
	/// </summary>
	public void AssignWBPostController(object WBPostController)
	{
	  if (_WBPost != null)
	  {
		if (Marshal.IsComObject(_WBPost))
		  Marshal.ReleaseComObject(_WBPost);
		_WBPost = null;
	  }
	  _WBPost   = (Ansys.Common.Interop.WBPostServer.IWBPostController)WBPostController;  
	}
	/// <summary>
	/// Solutions are cleared first, then the controller's own Clear runs, and only then is the COM
	/// reference released and dropped, so the controller is still live while both clears run.
	/// </summary>
	public void ClearWBPostController()
	{
	  foreach (SolutionSelectionClass Selection in _SolutionSelections)
	  {
		SolutionClass[] aSolutions = Selection.Solutions();
		foreach (SolutionClass Soln in aSolutions)
		  Soln.Clear();
	  }

	  if (_WBPost != null)
		_WBPost.Clear();

	  if (_WBPost != null)
	  {
		if (Marshal.IsComObject(_WBPost))
		  Marshal.ReleaseComObject(_WBPost);
		_WBPost = null;
	  }
	}
	public Ansys.Common.Interop.WBPostServer.IWBPostController getWBPost()
	{ return _WBPost; }
	#endregion Clear Methods

	#region DA File Methods
	/// <summary>
	/// Layout: version int, WBUnits int, result count int, then for each result its id int followed
	/// by the bytes its Save writes. With no results, no file is created and 1 is returned.
	/// </summary>
	public int SaveToDAFile(string Directory)
	{
	  int returnValue = 1;

	  if (_DAResults.Count > 0)
	  {
		// The name is fixed, so each directory holds at most one DA file, and FileMode.Create
		// overwrites any earlier one.
		String strFile = Directory + Path.DirectorySeparatorChar + "file.da";
		using (FileStream fileStream = new FileStream(strFile, FileMode.Create, FileAccess.Write))
		{
		  using (BinaryWriter outFile = new BinaryWriter(fileStream))
		  {
			outFile.Write(DA_FILE_VERSION);

			outFile.Write(_UnitSystem.WBUnits);
			outFile.Write(_DAResults.Count);

			if (_DAResults.Count > 0)
			{
			  foreach (KeyValuePair<int, DAResultClass> drpVal in _DAResults)
			  {
				outFile.Write(drpVal.Key);
				// A non-1 value from a result's Save returns at once; the using blocks still close
				// the stream, and the file keeps only the bytes written before that result.
				returnValue = drpVal.Value.Save(outFile);

				if (returnValue != 1)
				  return returnValue;
			  }
			}
			outFile.Close();
		  }
		  fileStream.Close();
		}
	  }

	  return returnValue;
	}
	/// <summary>
	/// Returns 0 when there is no file, when the version or unit system differs, or when the file
	/// holds no records. Returns 1 only after every record has been read. A failed record stops the
	/// read and is not kept; the records read before it stay in _DAResultsToResume.
	/// </summary>
	public int ResumeFromDAFile(string Directory)
	{
	  int returnValue     = 0;
	  int calcDaVersion   = 0;
	  int savedWBUnits    = 0;

	  String strFile = Directory + Path.DirectorySeparatorChar + "file.da";

	  if (File.Exists(strFile))
	  {
		using (FileStream fileStream = new FileStream(strFile, FileMode.Open, FileAccess.Read))
		{
		  if (fileStream.CanRead)
		  {
			using (BinaryReader inFile = new BinaryReader(fileStream))
			{       
			  // Reads mirror the order SaveToDAFile writes: version, then units, then count, then
			  // id and record pairs.
			  calcDaVersion = inFile.ReadInt32();
			  if (calcDaVersion == DA_FILE_VERSION)
			  {
				savedWBUnits  = inFile.ReadInt32();
				// Records written under a different unit system are not read at all; returnValue
				// stays 0.
				if (savedWBUnits == _UnitSystem.WBUnits)
				{
				  int dataPointsToResumeCount  = inFile.ReadInt32();

				  if (dataPointsToResumeCount > 0)
				  {
					for (int recordCount = 0; recordCount < dataPointsToResumeCount; recordCount++)
					{
					  DAResultClass dataRecordToResume = new DAResultClass((DesignAssessment)this);
					  if (dataRecordToResume != null)
					  {
						// The id precedes each record body, matching the write order; reading them
						// the other way round would misalign every later record.
						int Id    = inFile.ReadInt32();
						returnValue   = dataRecordToResume.Resume(inFile);   
						if (returnValue == 1)
						  AddDAResultResumed(Id, dataRecordToResume);
					  }
					  else
						returnValue = 0;

					  if (returnValue != 1)
					  {
						DAAssemblyException.GenerateWarning(1, "Failed to resume the result data from the .da file!", new String[] { strFile });
						// Returning here leaves any records already added in _DAResultsToResume;
						// the using blocks close the reader and stream.
						return returnValue;
					  }
					}
				  }
				}
			  }
			  inFile.Close();
			}
		  }
		  fileStream.Close();
		}
	  }
	  return returnValue;
	}
	#endregion
	#region Utility Methods

	/// <summary>
	/// Rebuilds mesh data from the new mesh and assembly with the current unit system; unlike the
	/// constructor, any exception from the build reaches the caller.
	/// </summary>
	public void putMeshandpart(Ansys.Common.Interop.AnsStdObjects.IAssemblyMesh Mesh, Ansys.Common.Interop.DSPartMgr.IPmAssembly assembly)
	{
	  _Assembly = assembly;
	  _AMesh    = Mesh;

	  _GeometryMeshData = null;
	  _GeometryMeshData = new GeometryMeshDataClass(_AMesh, _Assembly, _Helper, _UnitSystem.WBUnits);
	}

	/// <summary>
	/// _GeometryMeshData must be non-null here; if its build failed in the constructor, this call
	/// throws NullReferenceException.
	/// </summary>
	public void putHelper(Helper Helper)
	{
	  _Helper = Helper;
	  _GeometryMeshData.putHelper(Helper);
	  _ProjectName  = _Helper.findVal("ProjectName");
	}

	public Ansys.Common.Interop.AnsStdObjects.IAssemblyMesh getAssemblyMesh()
	{ return _AMesh; }

	public Ansys.Common.Interop.DSPartMgr.IPmAssembly getAssembly()
	{ return _Assembly; }

	internal int  UnitsInt        { get { return _UnitSystem.WBUnits; } }
	#endregion Utility Functions

  }

  /// <summary>
  /// Public face of the assessment: read-only properties, lookups over the populated collections,
  /// output-level settings, and deprecated methods that warn and then forward.
  /// </summary>
  public class DesignAssessment :    DesignAssessment_Base
  {
	#region Constructor
	public DesignAssessment(
	  Ansys.Common.Interop.AnsStdObjects.IAssemblyMesh Mesh, 
	  Ansys.Common.Interop.DSPartMgr.IPmAssembly assembly, 
	  Helper Helper, 
	  int UnitSystem) :
	  base(Mesh, assembly, Helper, UnitSystem) { }
	#endregion Constructor

	#region Use Properties in place of Public Methods
	public     Helper              Helper                  { get { return _Helper; } }
	public     String              Units                   { get { return _UnitSystem.UnitsStr; } }
	public     GeometryMeshDataClass       MeshData                { get { return _GeometryMeshData; } }
	public     int                AttributeGroupCount     { get { return _AttributeGroups.Count; } }
	public     int                SolutionSelectionCount  { get { return _SolutionSelections.Count; } }
	public     int                DAResultCount           { get { return _DAResults.Count; } }
	public     String              ProjectTitle            { get { return _ProjectName; } }
	#endregion Use Properties in place of Public Methods

	#region Public Framework Methods
	/// <summary>
	/// Returns a new array each call holding the same group objects in ascending id order; an empty
	/// collection gives null plus a level-2 warning.
	/// </summary>
	public AttributeGroupClass[] AttributeGroups()
	{
	  if (_AttributeGroups != null && _AttributeGroups.Count > 0)
	  {
		List<AttributeGroupClass> aList = new List<AttributeGroupClass>(_AttributeGroups.Values);
		return aList.ToArray();
	  }

	  DAAssemblyException.GenerateWarning(2, "No Attribute Groups were found.");
	  return null;
	}
	/// <summary>
	/// Matches TreeName ignoring case, through ToLower on both sides; a null Name throws
	/// NullReferenceException once any group exists.
	/// </summary>
	public AttributeGroupClass[] AttributeGroups(String Name)
	{
	  if (_AttributeGroups != null && _AttributeGroups.Count > 0)
	  {
		List<AttributeGroupClass> aList = new List<AttributeGroupClass>();
		foreach (AttributeGroupClass Group in _AttributeGroups.Values)
		{
		  if (Group.TreeName.ToLower().Equals(Name.ToLower()))
		  {
			aList.Add(Group);
		  }
		}
		if (aList.Count > 0)
		{
		  return aList.ToArray();
		}
		else DAAssemblyException.GenerateWarning(2, "No Attribute Groups were found with the specified Name.", new string[] { Name });
	  }
	  else DAAssemblyException.GenerateWarning(2, "No Attribute Groups were found.", new string[] { Name });

	  return null;
	}
	/// <summary>
	/// Both XmlType and XmlSubType must match, each ignoring case; no match gives null and a
	/// level-2 warning naming both values.
	/// </summary>
	public AttributeGroupClass[] AttributeGroups(String Type, String SubType)
	{
	  if (_AttributeGroups != null && _AttributeGroups.Count > 0)
	  {
		List<AttributeGroupClass> aList = new List<AttributeGroupClass>();
		foreach (AttributeGroupClass Group in _AttributeGroups.Values)
		{
		  if (Group.XmlType.ToLower().Equals(Type.ToLower()) && Group.XmlSubType.ToLower().Equals(SubType.ToLower()))
		  {
			aList.Add(Group);
		  }
		}
		if (aList.Count > 0)
		{
		  return aList.ToArray();
		}
		else DAAssemblyException.GenerateWarning(2, "No Attribute Groups were found with the specified Type and SubType.", new string[] { Type, SubType });
	  }
	  else DAAssemblyException.GenerateWarning(2, "No Attribute Groups were found.", new string[] { Type, SubType });

	  return null;
	}
	/// <summary>
	/// Returns the selections in the order they were added.
	/// </summary>
	public SolutionSelectionClass[] SolutionSelections()
	{
	  if (_SolutionSelections != null && _SolutionSelections.Count > 0)
		return _SolutionSelections.ToArray();

	  DAAssemblyException.GenerateWarning(2, "No Solution Selections were found.");
	  return null;
	}
	public NamedSelectionClass[] NamedSelections()
	{
	  if (_NamedSelections != null && _NamedSelections.Count > 0)
		return new List<NamedSelectionClass>(_NamedSelections.Values).ToArray();

	  DAAssemblyException.GenerateWarning(2, "No Named Selections were found.");
	  return null;
	}
	/// <summary>
	/// Same contract as AttributeGroups(): a fresh array in ascending id order, or null with a
	/// level-2 warning.
	/// </summary>
	public DAResultClass[] DAResults()
	{
	  if (_DAResults != null && _DAResults.Count > 0)
	  {
		List<DAResultClass> aList = new List<DAResultClass>(_DAResults.Values);
		return aList.ToArray();
	  }

	  DAAssemblyException.GenerateWarning(2, "No DAResults were found.");
	  return null;
	}
	/// <summary>
	/// TreeName match ignoring case, as in AttributeGroups(String).
	/// </summary>
	public DAResultClass[] DAResults(String Name)
	{
	  if (_DAResults != null && _DAResults.Count > 0)
	  {
		List<DAResultClass> aList = new List<DAResultClass>();
		foreach (DAResultClass DARes in _DAResults.Values)
		{
		  if (DARes.TreeName.ToLower().Equals(Name.ToLower()))
		  {
			aList.Add(DARes);
		  }
		}
		if (aList.Count > 0)
		{
		  return aList.ToArray();
		}
		else DAAssemblyException.GenerateWarning(2, "No DAResults were found with the specified Name.", new string[] { Name });
	  }
	  else DAAssemblyException.GenerateWarning(2, "No DAResults were found.");

	  return null;
	}
	public DAResultClass[] DAResults(String Type, String SubType)
	{
	  if (_DAResults != null && _DAResults.Count > 0)
	  {
		List<DAResultClass> aList = new List<DAResultClass>();
		foreach (DAResultClass DARes in _DAResults.Values)
		{
		  if (DARes.XmlType.ToLower().Equals(Type.ToLower()) && DARes.XmlSubType.ToLower().Equals(SubType.ToLower()))
		  {
			aList.Add(DARes);
		  }
		}
		if (aList.Count > 0)
		{
		  return aList.ToArray();
		}
		else DAAssemblyException.GenerateWarning(2, "No DAResults were found with the specified Type and SubType.", new string[] { Type, SubType });
	  }
	  else DAAssemblyException.GenerateWarning(2, "No DAResults were found.");

	  return null;
	}
	/// <summary>
	/// Passes the flag straight to the Helper, which decides whether deprecation warnings are
	/// shown.
	/// </summary>
	public void OutputDeprecatedWarnings(bool ShowWarnings)
	{
	  if (ShowWarnings == true || ShowWarnings == false)
	  {
		_Helper.SetDisplayDeprecatedWarnings(ShowWarnings);
	  }
	  else DAAssemblyException.GenerateWarning(1, "Invalid boolean specified for Deprecated Warnings, use True or False." + ShowWarnings.ToString());
	}
	/// <summary>
	/// Maps "error" to 0, "warning" to 1 and "info" to 2, ignoring case, and logs the change; any
	/// other text leaves the level unchanged and warns.
	/// </summary>
	public void OutputLevel(string level)
	{
	  if (level.ToLower().Equals("error"))
	  {
		_Helper.SetDisplayWarningLevel(0);
		_Helper.WriteToLogInternal("**** Output Level is now set to report Errors Only! ****");
		return;
	  }
	  if (level.ToLower().Equals("warning"))
	  {
		_Helper.SetDisplayWarningLevel(1);
		_Helper.WriteToLogInternal("**** Output Level is now set to report Warnings & Errors! ****");
		return;
	  }
	  if (level.ToLower().Equals("info"))
	  {

		_Helper.SetDisplayWarningLevel(2);
		_Helper.WriteToLogInternal("**** Output Level is now set to report Information, Warnings & Errors! ****");
		return;
	  }

	  DAAssemblyException.GenerateWarning(1, "Invalid warning level specified : " + level);
	}
	#endregion

	#region Depricated Methods
	/// <summary>
	/// Each method in this region emits a deprecation warning through DAAssemblyException before
	/// forwarding to its replacement.
	/// </summary>
	public Helper getHelper()
	{

	  String DEP_WARN_STR = "To obtain the Helper from the DesignAssessment class, use DesignAssessment.Helper.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.Helper;
	}
	public int getUnits()
	{
	  String DEP_WARN_STR = "To obtain the Units from the DesignAssessment class, use DesignAssessment.Units.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return _UnitSystem.WBUnits;
	}

	public GeometryMeshDataClass GeometryMeshData()
	{
	  String DEP_WARN_STR = "To obtain the Geometry Mesh Data from the DesignAssessment class, use DesignAssessment.MeshData.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.MeshData;
	}
	/// <summary>
	/// index is a position in ascending id order, not an id; an out-of-range index is caught and
	/// warned about, and null is returned.
	/// </summary>
	public AttributeGroupClass AttributeGroup(int index)
	{
	  String DEP_WARN_STR = "To obtain an Attribute Group at position index from the DesignAssessment class, use DesignAssessment.AttributeGroups() and reference an index within the returned array.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  try
	  {
		List<AttributeGroupClass> aList = new List<AttributeGroupClass>(_AttributeGroups.Values);
		return aList[index];
	  }
	  catch
	  {
		DAAssemblyException.GenerateWarning(1, "The index specified references outside of the AttributeGroups array.", new string[] { index.ToString() });
	  }
	  return null;
	}
	public SolutionSelectionClass[] Selections()
	{
	  String DEP_WARN_STR = "To obtain the Solution Selections from the DesignAssessment class, use DesignAssessment.SolutionSelections().";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.SolutionSelections();
	}
	/// <summary>
	/// Same behaviour as SolutionSelection(int): a position in insertion order, or null with a
	/// warning when out of range.
	/// </summary>
	public SolutionSelectionClass Selection(int index)
	{
	  String DEP_WARN_STR = "To obtain a Solution Selection at position index from the DesignAssessment class, use DesignAssessment.SolutionSelections() and reference an index within the returned array.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  try
	  {
		return _SolutionSelections[index];
	  }
	  catch
	  {
		DAAssemblyException.GenerateWarning(1, "The index specified references outside of the SolutionSelections array.", new string[] { index.ToString() });
	  }
	  return null;
	}
	public SolutionSelectionClass SolutionSelection(int index)
	{
	  String DEP_WARN_STR = "To obtain a Solution Selection at position index from the DesignAssessment class, use DesignAssessment.SolutionSelections() and reference an index within the returned array.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  try
	  {
		return _SolutionSelections[index];
	  }
	  catch
	  {
		DAAssemblyException.GenerateWarning(1, "The index specified references outside of the SolutionSelections array.", new string[] { index.ToString() });
	  }
	  return null;
	}
	public DAResultClass[] ResultGroups()
	{
	  String DEP_WARN_STR = "To obtain the DA Results from the DesignAssessment class, use DesignAssessment.DAResults().";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.DAResults();
	}
	/// <summary>
	/// Same behaviour as DAResult(int): a position in ascending id order, or null with a warning
	/// when out of range.
	/// </summary>
	public DAResultClass ResultGroup(int index)
	{
	  String DEP_WARN_STR = "To obtain a DAResult at position index from the DesignAssessment class, use DesignAssessment.DAResults() and reference an index within the returned array.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  try
	  {
		List<DAResultClass> aList = new List<DAResultClass>(_DAResults.Values);
		return aList[index];
	  }
	  catch
	  {
		DAAssemblyException.GenerateWarning(1, "The index specified references outside of the DAResults array.", new string[] { index.ToString() });
	  }
	  return null;
	}
	public DAResultClass DAResult(int index)
	{
	  String DEP_WARN_STR = "To obtain a DAResult at position index from the DesignAssessment class, use DesignAssessment.DAResults() and reference an index within the returned array.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  try
	  {
		List<DAResultClass> aList = new List<DAResultClass>(_DAResults.Values);
		return aList[index];
	  }
	  catch
	  {
		DAAssemblyException.GenerateWarning(1, "The index specified references outside of the DAResults array.", new string[] { index.ToString() });
	  }
	  return null;
	}
	public int NoOfAttributeGroups()
	{
	  String DEP_WARN_STR = "To obtain the number of Attribute Groups from the DesignAssessment class, use DesignAssessment.AttributeGroupCount.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.AttributeGroupCount;
	}
	public int NoOfSelections()
	{
	  String DEP_WARN_STR = "To obtain the number of Solution Selections from the DesignAssessment class, use DesignAssessment.SolutionSelectionCount.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.SolutionSelectionCount;
	}
	public int NoOfResultGroups()
	{
	  String DEP_WARN_STR = "To obtain the number of DA Results from the DesignAssessment class, use DesignAssessment.DAResultCount.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.DAResultCount;
	}
	/// <summary>
	/// Returns the ProjectName value the Helper gave at construction or at the last putHelper call.
	/// </summary>
	public String ProjectName()
	{
	  String DEP_WARN_STR = "To obtain the Project Title for this system from the DesignAssessment class, use DesignAssessment.ProjectTitle.";
	  DAAssemblyException.GenerateDeprecateWarning(DEP_WARN_STR);
	  return this.ProjectTitle;
	}
	#endregion
  }
}

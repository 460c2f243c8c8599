#if WORKBENCH_ASSEMBLY
using System;
using Ansys.Common.Interop.WBPostServer;
using Ansys.Common.Interop.WBUnitTypes;

namespace Ans.Simulation.DesignAssessmentAssembly
{
	public class SolutionResultClass_Base
	{
		
		#region STUCTURES
		protected bool IsLoaded;
		protected Int32 _SolutionResultsKey;
		protected string _Name="";
		//Windows Classes
		IWBPostController _WBPost;
		IWBPostResultEvaluator _WBPostResultEvaluator;
		string _Filename;
		protected string _Expression;
		protected string _CSName;
		protected string _IntegratedOptionsString;
		protected ShellFaceTypes _ShellFace;
		protected int _Layer;
		private int _CoordSysId;
		private IntegrationOptionTypes _IntegrationOption;
		protected int _ResultSet;
		protected double _TimeFreq;
		private double _PhaseAngle;
		private SolutionClass _Parent;
		private Guid _InternalID;
		private double[] _OrientationMatrix;
		private double[] _Origin;
		private WBPostAxisLabel[] _Axes;
		private IWBPostFileStats _FileStats;
		//Units
		private WBAngleUnitType _RotationUnits;
		private WBTemperatureUnitType _TemperatureUnits;
		private WBUnitSystemType _UnitSystem = WBUnitSystemType.WBUNITSYS_SI;
		private WBUnitCategoryType _ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_QUANTITY;
		private WBPostUnits _Units;
		private WBPostDataDriver _eDriver;
		#endregion
		
		#region CONSTRUCTOR
		
		// Constructor for geometry association
		public SolutionResultClass_Base(SolutionClass Parent,IWBPostController WBPost, Int32 SolutionResultsKey, string _ResultFilePath)
		{
			_WBPost=WBPost;
			_Parent = Parent;
			_SolutionResultsKey = SolutionResultsKey;
			IsLoaded = false;
			_Filename = _ResultFilePath;
			_FileStats = _WBPost.GetFileStats(_Filename);
			//defaults
			_Expression = "";
			_CSName = "";
			_ShellFace = ShellFaceTypes.WBShellUndefined;
			_Layer = 0;
			_IntegrationOption = IntegrationOptionTypes.ResultModeNormalAverage;
			_ResultSet = _Parent.Mode;
			//Assume the first Set if no driver is defined later
			_TimeFreq = _Parent._EndTimeFreq;//This has been default to the end Time time to allow the correct time to be calculated
			_PhaseAngle = _Parent.Phase;
			_InternalID = Guid.NewGuid();
			_CoordSysId = 0;//Global
			_OrientationMatrix = new Double[]{1,0,0,0,1,0};
			_Origin = new Double[]{0,0,0};
			_Axes = new WBPostAxisLabel[] {WBPostAxisLabel.WBLABEL_X,WBPostAxisLabel.WBLABEL_Y};
			_Units = new WBPostUnits();
			SetResultUnitsSystem(_Parent._Parent.Units,"radians","celsius");
			_Units.UnitCategory = _ResultTypeUnits;
			_eDriver = (WBPostDataDriver)(-1);
		}
		#endregion
		
		#region RESULT RETREIVAL
		protected Double[] GetElementResult(Int32 ElementID)
		{
			if(_Parent._Parent.MeshData.ElementById(ElementID) == null)
			{
				DAAssemblyException.GenerateWarning((int)DAAssemblyException.WarningType.Minor,"Element ID is not valid: "+ElementID);
				return null;
			}
			if(!IsLoaded)
			{
				if(!LoadResult())
				{
					DAAssemblyException.GenerateError("Result could not be obtained.  Check expression format and validity of the result");
				}
			}
			if(_WBPostResultEvaluator.Domain != WBPostResultDomain.WBPOST_RESULT_DOMAIN_ELEMS)
			{
				DAAssemblyException.GenerateWarning((int)DAAssemblyException.WarningType.Minor, "Elemental Result is requested, but results are not stored at elements, results are "+_WBPostResultEvaluator.Domain.ToString()+" based.");
				//Create NaN
				System.Collections.Generic.List<Double> _DoubleNaN = new System.Collections.Generic.List<Double>();
				for(Int32 i = 0; i!= _WBPostResultEvaluator.NumComponents; i++)
				{
					_DoubleNaN.Add(Double.MaxValue);
				}
				return _DoubleNaN.ToArray();
			}
			return GetResult(ElementID,-1);
		}
		
		protected Double[] GetNodalResult(Int32 NodeID)
		{
			if(_Parent._Parent.MeshData.NodeById(NodeID) == null)
			{
				DAAssemblyException.GenerateWarning((int)DAAssemblyException.WarningType.Minor,"Node Id is not valid: "+NodeID.ToString());
				return null;
			}
			if(!IsLoaded)
			{
				if(!LoadResult())
				{
					DAAssemblyException.GenerateError("Result could not be obtained.  Check expression format and validity of the result");
				}
			}
			if(_WBPostResultEvaluator.Domain != WBPostResultDomain.WBPOST_RESULT_DOMAIN_NODES)
			{
				DAAssemblyException.GenerateWarning((int)DAAssemblyException.WarningType.Minor, "Nodal Result is requested, but results are not stored at nodes, results are "+_WBPostResultEvaluator.Domain.ToString()+" based.");
				//Create NaN
				System.Collections.Generic.List<Double> _DoubleNaN = new System.Collections.Generic.List<Double>();
				for(Int32 i = 0; i!= _WBPostResultEvaluator.NumComponents; i++)
				{
					_DoubleNaN.Add(Double.MaxValue);
				}
				return _DoubleNaN.ToArray();
			}
			return GetResult(NodeID,-1);
		}
		
		protected Double[] GetElementNodalResult(Int32 ElementID, Int32 NodeID)
		{
			if(_Parent._Parent.MeshData.ElementById(ElementID) == null)
			{
				DAAssemblyException.GenerateWarning((int)DAAssemblyException.WarningType.Minor,"Element Id is not valid: "+ElementID.ToString());
				return null;
			}
			if(_Parent._Parent.MeshData.NodeById(NodeID) == null)
			{
				DAAssemblyException.GenerateWarning((int)DAAssemblyException.WarningType.Minor,"Node Id is not valid: "+NodeID.ToString());
				return null;
			}
			if(!IsLoaded)
			{
				if(!LoadResult())
				{
					DAAssemblyException.GenerateError("Result could not be obtained.  Check expression format and validity of the result");
				}
			}
			if(_WBPostResultEvaluator.Domain == WBPostResultDomain.WBPOST_RESULT_DOMAIN_NODES)
			{
				ElementID = -1;
			}
			else if(_WBPostResultEvaluator.Domain == WBPostResultDomain.WBPOST_RESULT_DOMAIN_ELEMS)
			{
				NodeID = ElementID;
				ElementID = -1;
			}
			return GetResult(NodeID,ElementID);
		}
		
		private Double[] GetResult(Int32 ID_A, Int32 ID_B)
		{
			System.Collections.Generic.List<Double> _Result = new System.Collections.Generic.List<Double>();
			for(Int32 i = 0; i!= _WBPostResultEvaluator.NumComponents; i++)
			{
				_Result.Add(_WBPostResultEvaluator.GetResult(ID_A,ID_B,i));
			}
			return _Result.ToArray();
		}
		#endregion
		#region Information Retrival
		protected string getDisplayType()
		{
			if(!IsLoaded)
			{
				if(!LoadResult())
				{
					DAAssemblyException.GenerateError("Result could not be obtained.  Check expression format and validity of the result");
				}
			}
			string _Type = "";
			switch(_WBPostResultEvaluator.Domain)
			{
				case WBPostResultDomain.WBPOST_RESULT_DOMAIN_NODES:
					_Type = "Nodal";
					break;
				case WBPostResultDomain.WBPOST_RESULT_DOMAIN_ELEM_NODES:
					_Type = "ElementNodal";
					break;
				case WBPostResultDomain.WBPOST_RESULT_DOMAIN_ELEMS:
					_Type = "Elemental";
					break;
			}
			return _Type;
		}
    
		protected string getDisplayStyle()
		{
			if(!IsLoaded)
			{
				if(!LoadResult())
				{
					DAAssemblyException.GenerateError("Result could not be obtained.  Check expression format and validity of the result");
				}
			}
			string _Style = "";
			switch(_WBPostResultEvaluator.Dimension)
			{
				case WBPostResultDimension.WBDIM_UNKNOWN:
					_Style = "Unknown";
					break;
				case WBPostResultDimension.WBDIM_SCALAR:
					_Style = "Scalar";
					break;
				case WBPostResultDimension.WBDIM_VECTOR:
					_Style = "Vector";
					break;
				case WBPostResultDimension.WBDIM_TENSOR:
					_Style = "Tensor";
					break;
				case WBPostResultDimension.WBDIM_STRAINTENSOR:
					_Style = "StrainTensor";
					break;
				case WBPostResultDimension.WBDIM_EULARANGLE:
					_Style = "EularAngles";
					break;
				case WBPostResultDimension.WBDIM_COORDINATE:
					_Style = "Coordinate";
					break;
			}
			
			return _Style;
		}
    
		protected int getComponentCount()
		{
			if(!IsLoaded)
			{
				if(!LoadResult())
				{
					DAAssemblyException.GenerateError("Result could not be obtained.  Check expression format and validity of the result");
				}
			}
			return _WBPostResultEvaluator.NumComponents;
		}
    
		protected int getResultSetCount()
		{
			if(!IsLoaded)
			{
				if(!LoadResult())
				{
					DAAssemblyException.GenerateError("Result could not be obtained.  Check expression format and validity of the result");
				}
			}
			return _WBPost.GetFileStats(_Filename).NumDataSets;
		}
		#endregion
		#region RESULT DEFINITION CODE
		protected void SetExpression(String expression)
		{
			_Expression = expression;
			IsLoaded = false;//Need to re-obtain results
		}
    
		protected void SetCoordinateSystem(String CSName)
		{
			_CSName = CSName;
			if( CSName.ToLower().Equals("global") )//Global
			{
				_CoordSysId = 0;
			}
			else if( CSName.ToLower().Equals("solution") )
			{
				_CoordSysId = -1;
			}
			else if( CSName.ToLower().Equals("field") )
			{
				_CoordSysId = -2;
				DAAssemblyException.GenerateWarning((int)DAAssemblyException.WarningType.Minor, "Field is a reserved name for a coordinate system intended for future use, please re-name your defined coordinate system" );
			}
			else//Assume a defined coordinate system
			{
				_CoordSysId = _Parent._Parent.Helper.GetCoordinateSystemNumber(CSName);
				Double[] OriginAxes = _Parent._Parent.Helper.GetCoordinateSystemXY(CSName);
				DefineResultCoordinateSystem("XY",OriginAxes[0],OriginAxes[1],OriginAxes[2],OriginAxes[3],OriginAxes[4],OriginAxes[5],OriginAxes[6],OriginAxes[7],OriginAxes[8]);
			}
			IsLoaded = false;//Need to re-obtain results
		}
    
		protected void DefineResultCoordinateSystem(string AxesType, Double Axis1X, Double Axis1Y, Double Axis1Z, Double Axis2X, Double Axis2Y, Double Axis2Z, Double OriginX, Double OriginY, Double OriginZ)
		{
			if( AxesType.ToLower().Equals("xy") )
			{
				_CoordSysId = -3;
				_Axes[0] = WBPostAxisLabel.WBLABEL_X;
				_Axes[1] = WBPostAxisLabel.WBLABEL_Y;
			}
			else if( AxesType.ToLower().Equals("yz") )
			{
				_CoordSysId = -4;
				_Axes[0] = WBPostAxisLabel.WBLABEL_Y;
				_Axes[1] = WBPostAxisLabel.WBLABEL_Z;
			}
			else if( AxesType.ToLower().Equals("zx") )
			{
				_CoordSysId = -5;
				_Axes[0] = WBPostAxisLabel.WBLABEL_Z;
				_Axes[1] = WBPostAxisLabel.WBLABEL_X;
			}
			else
			{					
				DAAssemblyException.GenerateError("Invalid Axes Type: "+AxesType+".  Valid entries are: XY, YZ or ZX");
			}
			_OrientationMatrix[0] = Axis1X;
			_OrientationMatrix[1] = Axis1Y;
			_OrientationMatrix[2] = Axis1Z;
			_OrientationMatrix[3] = Axis2X;
			_OrientationMatrix[4] = Axis2Y;
			_OrientationMatrix[5] = Axis2Z;
			_Origin[0] = OriginX;
			_Origin[1] = OriginY;
			_Origin[2] = OriginZ;
			IsLoaded = false;//Need to re-obtain results
		}
    
		protected void SetResultUnitsType(string ResultType)
		{
			if( ResultType.ToLower().Equals("stress"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_STRESS;
			}	
			else if( ResultType.ToLower().Equals("distance"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_DISTANCE;
			}
			else if( ResultType.ToLower().Equals("strain"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_STRAIN;
			}
			else if( ResultType.ToLower().Equals("force"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_FORCE;
			}
			else if( ResultType.ToLower().Equals("moment"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_MOMENT;
			}
			else if( ResultType.ToLower().Equals("rotation"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_ANGLE;
			}
			else if( ResultType.ToLower().Equals("angular acceleration"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_ANGULAR_ACCELERATION;
			}
			else if( ResultType.ToLower().Equals("angular velocity"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_ANGULAR_VELOCITY;
			}
			else if( ResultType.ToLower().Equals("velocity"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_VELOCITY;
			}
			else if( ResultType.ToLower().Equals("acceleration"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_ACCELERATION;
			}
			else if( ResultType.ToLower().Equals("temperature"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_TEMPERATURE;
			}
			else if( ResultType.ToLower().Equals("pressure"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_PRESSURE;
			}
			else if( ResultType.ToLower().Equals("voltage"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_E_POTENTIAL_DIFFERENCE;
			}
			else if( ResultType.ToLower().Equals("energy"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_ENERGY;
			}
			else if( ResultType.ToLower().Equals("volume"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_VOLUME;
			}
			else if( ResultType.ToLower().Equals("area"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_AREA;
			}
			else if( ResultType.ToLower().Equals("current"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_E_CURRENT;
			}
			else if( ResultType.ToLower().Equals("heat rate"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_HEATFLOW;
			}
			else if( ResultType.ToLower().Equals("current density"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_E_CURRENT_FLUX;
			}
			else if( ResultType.ToLower().Equals("power"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_POWER;
			}
			else if( ResultType.ToLower().Equals("heat generation"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_HEAT_GENERATION;
			}
			else if( ResultType.ToLower().Equals("magnetic flux"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_MAGNETIC_FLUX;
			}
			else if( ResultType.ToLower().Equals("mass"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_MASS;
			}
			else if( ResultType.ToLower().Equals("density"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_MASS_DENSITY;
			}
			else if( ResultType.ToLower().Equals("no units"))
			{
				_ResultTypeUnits = WBUnitCategoryType.WBUNIT_CAT_NONE;
			}
			else
			{
				DAAssemblyException.GenerateError("Provided result type units is not valid: "+ResultType+ ".   Valid options are Stress, Distance, etc.  See help for a full list");
			}
			_Units.UnitCategory = _ResultTypeUnits;
		}
    
		protected string GetResultUnitsType()
		{
			if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_STRESS)
			{
				return "Stress";
			}	
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_DISTANCE)
			{
				return "Distance";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_STRAIN)
			{
				return "Strain";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_FORCE)
			{
				return "Force";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_MOMENT)
			{
				return "Moment";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_ANGLE)
			{
				return "Rotation";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_ANGULAR_ACCELERATION)
			{
				return "Angular Acceleration";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_ANGULAR_VELOCITY)
			{
				return "Angular Velocity";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_VELOCITY)
			{
				return "Velocity";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_ACCELERATION)
			{
				return "Acceleration";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_TEMPERATURE)
			{
				return "Temperature";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_PRESSURE)
			{
				return "Pressure";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_E_POTENTIAL_DIFFERENCE)
			{
				return "Voltage";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_ENERGY)
			{
				return "Energy";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_VOLUME)
			{
				return "Volume";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_AREA)
			{
				return "Area";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_E_CURRENT)
			{
				return "Current";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_HEATFLOW)
			{
				return "Heat Rate";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_E_CURRENT_FLUX)
			{
				return "Current Density";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_POWER)
			{
				return "Power";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_HEAT_GENERATION)
			{
				return "Heat Generation";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_MAGNETIC_FLUX)
			{
				return "Magnetic Flux";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_MASS)
			{
				return "Mass";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_MASS_DENSITY)
			{
				return "Density";
			}
			else if(_ResultTypeUnits == WBUnitCategoryType.WBUNIT_CAT_NONE)
			{
				return "No Units";
			}
			return "No Units";
		}
    
		protected void SetResultUnitsSystem(string UnitSystem, string RotationUnits, string TemperatureUnits)
		{
			if( UnitSystem.ToLower().Equals("cgs") )
			{
				_UnitSystem = WBUnitSystemType.WBUNITSYS_CGS;
			}	
			else if( UnitSystem.ToLower().Equals("nmm") )
			{
				_UnitSystem = WBUnitSystemType.WBUNITSYS_MMNS;
			}
			else if( UnitSystem.ToLower().Equals("lbft") )
			{
				_UnitSystem = WBUnitSystemType.WBUNITSYS_BFT;
			}
			else if( UnitSystem.ToLower().Equals("lbin") )
			{
				_UnitSystem = WBUnitSystemType.WBUNITSYS_BIN;
			}
			else if( UnitSystem.ToLower().Equals("umks") )
			{
				_UnitSystem = WBUnitSystemType.WBUNITSYS_UMKS;
			}
			else if( UnitSystem.ToLower().Equals("mks") )
			{
				_UnitSystem = WBUnitSystemType.WBUNITSYS_SI;
			}
			else if( !(UnitSystem.ToLower().Equals("")))
			{
				_UnitSystem = WBUnitSystemType.WBUNITSYS_SI;
			}
			else
			{
				DAAssemblyException.GenerateError("Provided unit system is not valid: "+UnitSystem+ ".   Valid options are cgs, nmm, lbft, lbin, umks or mks");
				_UnitSystem = WBUnitSystemType.WBUNITSYS_SI;
			}
			if( RotationUnits.ToLower().Equals("radians") )
			{
				_RotationUnits = WBAngleUnitType.WBANGLEUNIT_RADIAN;
			}	
			else if( RotationUnits.ToLower().Equals("degrees") )
			{
				_RotationUnits = WBAngleUnitType.WBANGLEUNIT_DEGREE;
			}
			else if( RotationUnits.ToLower().Equals("") )
			{
				_RotationUnits = WBAngleUnitType.WBANGLEUNIT_RADIAN;
			}
			else
			{
				DAAssemblyException.GenerateError("Provided rotation units is not valid: "+RotationUnits+ ".   Valid options are Degrees or Radians");
				_RotationUnits = WBAngleUnitType.WBANGLEUNIT_RADIAN;
			}
			if( (_UnitSystem == WBUnitSystemType.WBUNITSYS_BIN) || (_UnitSystem == WBUnitSystemType.WBUNITSYS_BFT) )
			{
				if( !(TemperatureUnits.ToLower().Equals("")))
				{
					_Parent._Parent.Helper.WriteToLogInternal("Note: Temperature have been set, but the Units system is US Customary based, hence Fahrenhiet is used");
				}
				_TemperatureUnits = WBTemperatureUnitType.WBTEMPERATUREUNIT_FAHRENHEIT;
			}
			else if( TemperatureUnits.ToLower().Equals("celsius") )
			{
				_TemperatureUnits = WBTemperatureUnitType.WBTEMPERATUREUNIT_CELSIUS;
			}	
			else if( TemperatureUnits.ToLower().Equals("kelvin") )
			{
				_TemperatureUnits = WBTemperatureUnitType.WBTEMPERATUREUNIT_KELVIN;
			}
			else if( TemperatureUnits.ToLower().Equals("") )
			{
				_TemperatureUnits = WBTemperatureUnitType.WBTEMPERATUREUNIT_CELSIUS;
			}
			else
			{
				DAAssemblyException.GenerateError("Provided temperature units is not valid: "+TemperatureUnits+ ".   Valid options are Celsius or Kelvin");
				_TemperatureUnits = WBTemperatureUnitType.WBTEMPERATUREUNIT_CELSIUS;
			}
			_Units.AngleUnits = _RotationUnits;
			_Units.TemperatureUnits = _TemperatureUnits;
			_Units.UnitSystem = _UnitSystem;
		}
    
		protected void SetIntegrationOptions(string IntegrationOptions)
		{
			_IntegratedOptionsString = IntegrationOptions;
			if( IntegrationOptions.ToLower().Equals("unaveraged") )
			{
				_IntegrationOption = IntegrationOptionTypes.ResultModeNormalNoAverage;
			}	
			else if( IntegrationOptions.ToLower().Equals("averaged") )
			{
				_IntegrationOption = IntegrationOptionTypes.ResultModeNormalAverage;
			}
			else if( IntegrationOptions.ToLower().Equals("nodal difference") )
			{
				_IntegrationOption = IntegrationOptionTypes.ResultModeNodalDiff;
			}
			else if( IntegrationOptions.ToLower().Equals("nodal fraction") )
			{
				_IntegrationOption = IntegrationOptionTypes.ResultModeNodalFrac;
			}
			else if( IntegrationOptions.ToLower().Equals("elemental mean") )
			{
				_IntegrationOption = IntegrationOptionTypes.ResultModeElementalMean;
			}
			else if( IntegrationOptions.ToLower().Equals("elemental difference") )
			{
				_IntegrationOption = IntegrationOptionTypes.ResultModeElementalDiff;
			}
			else if( IntegrationOptions.ToLower().Equals("elemental fraction") )
			{
				_IntegrationOption = IntegrationOptionTypes.ResultModeElementalFrac;
			}
			else
			{
				DAAssemblyException.GenerateError("Invalid integration option: "+IntegrationOptions+".  Valid options are: UnAveraged, Averaged, Nodal Difference, Nodal Fraction," +
				                 " Elemental Mean, Elemental Difference or Elemental Fraction.");
			}
			IsLoaded = false;//Need to re-obtain results
		}

		protected void SetResultSet(int set)
		{
			_ResultSet = set;
			IsLoaded = false;//Need to re-obtain results
			_eDriver = WBPostDataDriver.WBSOLDRV_SETS;
		}

		protected void SetResultTimeFrequency(double timeOrFreq)
		{
			_TimeFreq = timeOrFreq;
			IsLoaded = false;//Need to re-obtain results
			_eDriver = WBPostDataDriver.WBSOLDRV_TIMEFREQ;
		}
		#endregion
		#region GENERAL ACCSSORY FUNCTIONS
		public int GetKey()
		{
			return _SolutionResultsKey;
		}
    
		public void SetPhaseAngle(double phaseAngle)
		{
			_PhaseAngle = phaseAngle;
			IsLoaded = false;//Need to re-obtain results
		}
		
		public int GetNumDataSets()
		{
			return _FileStats.NumDataSets;
		}
		
		public int GetDataSetId(int idx)
		{
			return _FileStats.get_DataSetId(idx);
		}
		
		public double GetDataSetTime(int idx)
		{
			return _FileStats.get_DataSetTime(idx);
		}
		
		public int GetNumMessages()
		{
			IWBPostMessages messages = _WBPost.GetMessages();
			return messages.Count;
		}
		public string GetMessage(int index)
		{
			IWBPostMessages messages = _WBPost.GetMessages();
			return messages.get_Content(index);
		}
		#endregion
		#region INTERNAL FUNCTIONS
		private bool LoadResult()//Return False if something is not right
		{
			//Before we go and re-loading the results, we should determine type of driver as we cannot determine this otherwise
			if( _eDriver == (WBPostDataDriver)(-1) )
			{
				int env = _Parent._EnvironmentType.EnvType;
				if( (env == 0) || (env == 1) || (env == 2) || (env == 10) )
				{
					_eDriver = WBPostDataDriver.WBSOLDRV_TIMEFREQ;
				}
				else if( (env == 3) || (env == 5) || (env == 9) )
				{
					_eDriver = WBPostDataDriver.WBSOLDRV_SETS;
				}
			}
			
			WBPostResultQuery _ResultQuery = new WBPostResultQuery();
			_ResultQuery.Filename = _Filename;
			_ResultQuery.Expression = _Expression;
			_ResultQuery.DataSet =  _ResultSet;
			_ResultQuery.TimeFrequency = _TimeFreq;
			_ResultQuery.PhaseAngle = _PhaseAngle;
			switch (_ShellFace)
			{
				case (ShellFaceTypes.WBShellTop):
					_ResultQuery.ShellFace = WBPostShellFace.WBSHELL_TOP;
					break;
				case (ShellFaceTypes.WBShellBottom):
					_ResultQuery.ShellFace = WBPostShellFace.WBSHELL_BOTTOM;
					break;
				case (ShellFaceTypes.WBShellBoth):
					_ResultQuery.ShellFace = WBPostShellFace.WBSHELL_BOTH;
					break;
				case (ShellFaceTypes.WBShellBending):
					_ResultQuery.ShellFace = WBPostShellFace.WBSHELL_BENDING;
					break;
				default:
					_ResultQuery.ShellFace = WBPostShellFace.WBSHELL_TOP;
					break;
			}
			_ResultQuery.ShellLayer = _Layer;
			_ResultQuery.Driver = _eDriver;
			// Define the coordinate system 
			switch(_CoordSysId)
			{
				case (0):
					_ResultQuery.CoordinateSystemMode = WBPostCoordSystemMode.WBPOST_CSMODE_USER_DEFINED;
					break;
				case(-1):
					_ResultQuery.CoordinateSystemMode = WBPostCoordSystemMode.WBPOST_CSMODE_SOLUTION;
					break;
				default:
					IWBPostCoordSystem myCS;
					myCS = new WBPostCoordSystem();
					myCS.OrientByVectors(_OrientationMatrix[0],_OrientationMatrix[1],_OrientationMatrix[2],_Axes[0],//Axis1
					                     _OrientationMatrix[3],_OrientationMatrix[4],_OrientationMatrix[5],_Axes[1]);//Axis2
					myCS.Type = WBPostCoordSystemType.WBPOST_CSTYPE_CARTESIAN;
					_ResultQuery.CoordinateSystem = myCS;
					_ResultQuery.CoordinateSystemMode = WBPostCoordSystemMode.WBPOST_CSMODE_ACTIVE;
					break;
			}
			_ResultQuery.IntegrationOptions = _IntegrationOption;
			//Get the new results
			string key = _InternalID.ToString();
			Clear();	//Removes any reference to previous result.
			_WBPost.DefineResult(key, _ResultQuery);
			int statusCode = 0;
			Helper _TempHelper = _Parent._Parent.Helper;
			try
			{
				statusCode = _WBPost.Calculate();
			}
			catch(Exception e)
			{
				_TempHelper.WriteToLogInternal("The result has not been obtained, this is most likely due to an error or conflict in the definition, for example, an invalid expression.  Diagnostics follow.");
				_TempHelper.WriteToLogInternal("   Filename: "+_ResultQuery.Filename);
				_TempHelper.WriteToLogInternal("   Expression: "+_ResultQuery.Expression);
				_TempHelper.WriteToLogInternal("   Result Set: "+_ResultQuery.DataSet.ToString());
				_TempHelper.WriteToLogInternal("   Time or Frequency: "+_ResultQuery.TimeFrequency.ToString());
				_TempHelper.WriteToLogInternal("   Phase Angle: "+_ResultQuery.PhaseAngle.ToString());
				_TempHelper.WriteToLogInternal("   Layer: "+_ResultQuery.ShellFace.ToString());
				_TempHelper.WriteToLogInternal("   Driver: "+_ResultQuery.Driver.ToString());
				_TempHelper.WriteToLogInternal("   Integration Options: "+_ResultQuery.IntegrationOptions.ToString());
				_TempHelper.WriteToLogInternal("   Coordinate System Mode: "+_ResultQuery.CoordinateSystemMode.ToString());
				_TempHelper.WriteToLogInternal("   Coordinate System Data: "+_ResultQuery.CoordinateSystem.OriginX.ToString()+"(OX),"+_ResultQuery.CoordinateSystem.OriginY.ToString()+"(OY),"+_ResultQuery.CoordinateSystem.OriginZ.ToString()+"(OZ),"+_ResultQuery.CoordinateSystem.XAxisX.ToString()+"(XX),"+
				_ResultQuery.CoordinateSystem.XAxisY.ToString()+"(XY),"+_ResultQuery.CoordinateSystem.XAxisZ.ToString()+"(XZ),"+_ResultQuery.CoordinateSystem.YAxisX.ToString()+"(YX),"+
				_ResultQuery.CoordinateSystem.YAxisY.ToString()+"(YY),"+_ResultQuery.CoordinateSystem.YAxisZ.ToString()+"(YZ),"+_ResultQuery.CoordinateSystem.ZAxisX.ToString()+"(ZX),"+
				_ResultQuery.CoordinateSystem.ZAxisY.ToString()+"(ZY),"+_ResultQuery.CoordinateSystem.ZAxisZ.ToString()+"(ZZ)");
				DAAssemblyException.GenerateError(e.ToString());
			}
			_WBPostResultEvaluator = _WBPost.GetResult(key);
			//Process Common Result properties
			_WBPostResultEvaluator.SetUnits(_Units);
			
			//Get the messages, if any
			int maxMessages = GetNumMessages();
			for(int i = 0; i!=maxMessages; i++)
			{
				_TempHelper.WriteToLogInternal("   Message: "+GetMessage(i));
			}
			IsLoaded = (statusCode == 0);//0 = No read error
			if(!IsLoaded)
			{
				_TempHelper.WriteToLogInternal("The result has not been correctly obtained.  Status Code: "+statusCode);
			}
			return (statusCode == 0);
		}
		#endregion
		#region Misc Functions
		//Do not use this as the results are very sensitive to the results in the system and may cause a re-load
		public bool Equals(SolutionResultClass obj)
		{
			return true;
		}
		#endregion
		#region Storage Functions
		//Called to save this object, returns a value Non-zero if failure to write.
		public int Save(System.IO.BinaryWriter Writer)
		{
			int result = 1;
			return result;
		}
    
		//Called to resume an object in time, returns a value Non-zero if failure to read.
		public int Resume(System.IO.BinaryReader Reader)
		{
			int result = 1;
			return result;
		}
		#endregion
		#region Clear
		public void Clear()
		{
			if(_WBPostResultEvaluator == null)
			{
				return;
			}
			// release the result object                                
			if(System.Runtime.InteropServices.Marshal.IsComObject(_WBPostResultEvaluator))
				System.Runtime.InteropServices.Marshal.ReleaseComObject(_WBPostResultEvaluator);
			_WBPostResultEvaluator = null;
		}
		#endregion
	}
}
#endif

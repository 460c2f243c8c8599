/*
 * Holds one solution's environment data and its set of result objects, and writes them to or reads
 * them from a binary stream. SolutionClass_Base keeps the state, a key counter that numbers new
 * results, a value-by-value comparison, and the Save and Resume pair, which must handle the fields
 * in the same order. SolutionClass adds the members scripts call: properties that return time,
 * frequency, phase, mode and step data only for the environment kinds where they apply, and
 * methods that create, list and clear results. Each result is built with this solution, the
 * parent's post object, the next key and the current result file path, then stored under that key.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// _SolutionResultsKey is the key the next created result receives; it starts at 1. Results
    /// live in _SolutionResults under their keys.
    /// </summary>
    public class SolutionClass_Base
    {
        public DesignAssessment _Parent;
        protected int _SolutionResultsKey;
        protected Dictionary<int, SolutionResultClass> _SolutionResults;
        protected string _ResultFilePath;
        public UnitSystem _ResultUnits;
        /// <summary>
        /// Stays null until AddAdditionalSolutionData or Resume sets it. Members that read it check
        /// for null first, or catch the failure.
        /// </summary>
        protected string[] _AdditionalSolutionData;
        public double _MultiplicationFactor;
        public string _EnvironmentID;
        public SimulationType _EnvironmentType;
        /// <summary>
        /// The start/end pair holds times for static, transient and explicit solutions, and
        /// frequencies for modal and harmonic ones, as the property switches below show.
        /// </summary>
        public double _StartTimeFreq;
        public double _EndTimeFreq;
        /// <summary>
        /// These lists start empty, and Resume appends to them.
        /// </summary>
        public List<uint> _Steps;
        public List<uint> _Substeps;
        public List<double> _TimePoints;
        public double _Phase;
        public int _Mode;
        /// <summary>
        /// Exposed by the MultipleSets property only for static, transient, explicit and harmonic
        /// kinds.
        /// </summary>
        public bool _MultipleSets;

        protected DeprecatedSolutionResultClass _ResultDataDeprecated;

        /// <summary>
        /// 
        /// SolutionClass Constructor
        /// 
        /// </summary>
        /// <param name="Parent">DesignAssessmentClass, the Parent to this instance of the SolutionClass.</param>
        public SolutionClass_Base( DesignAssessment Parent )
        {
            // Lists and the results dictionary start empty rather than null, so Save can read
            // their Count without checks. _AdditionalSolutionData is the only collection that
            // starts as null.
            _Parent = Parent;
            _SolutionResultsKey = 1;
            _SolutionResults = new Dictionary<int, SolutionResultClass>();
            _ResultFilePath = "";
            _ResultUnits = new UnitSystem( 0 );
            _AdditionalSolutionData = null;
            _MultiplicationFactor = 0;
            _EnvironmentID = "";
            // A default struct, so EnvTypeEnum is 0 and EnvTypeStr is null until setSimulationType
            // runs. Until then every environment-gated property returns its default.
            _EnvironmentType = new SimulationType(); 
            _StartTimeFreq = 0;
            _EndTimeFreq = 0;
            _Steps = new List<uint>();
            _Substeps = new List<uint>();
            _TimePoints = new List<double>();
            _Phase = 0;
            _Mode = 0;
            _MultipleSets = false;

            _ResultDataDeprecated = null;
        }

        #region Methods

        /// <summary>
        /// SolutionClass : AddAdditionalSolutionData( string[] )
        /// 
        /// Sets the Additional Solution Data of a Solution, unless the input holds a single empty string.
        /// 
        /// </summary>
        /// <param name="newDataArray">string[], input array of new Additional Solution Data.</param>
        public void AddAdditionalSolutionData( string[] newDataArray)
        {
            // An input holding one empty string leaves any earlier data in place. An empty array
            // is stored as it is. The array is kept by reference, not copied.
            if ( newDataArray.Length == 1 && newDataArray[ 0 ].Equals( "" ) )
                return;

            _AdditionalSolutionData = newDataArray;
        }

        /// <summary>
        /// SolutionClass : CreateResult()
        ///
        /// Creates a new SolutionResultClass instance and adds it to the collection of Stored Results.
        /// Used internally when resuming stored results.
        /// 
        /// </summary>
        /// <returns>SolutionResultClass, a base SolutionResultClass, already added and mapped within it's Parent SolutionClass.</returns>
        private SolutionResultClass CreateResult()
        {
            // The cast requires this instance to be a SolutionClass. Add throws ArgumentException
            // when the key is already present, and the counter is then not advanced. Reading the
            // entry back at key minus one returns the object just added.
            SolutionResultClass newResult = new SolutionResultClass( (SolutionClass)this, _Parent.getWBPost(), _SolutionResultsKey, _ResultFilePath );
            _SolutionResults.Add( _SolutionResultsKey, newResult );
            _SolutionResultsKey += 1;
            return _SolutionResults[ _SolutionResultsKey - 1 ];
        }

        public void setResultUnits( int newVal )
        {
            // Replaces the unit object instead of changing the existing one.
            _ResultUnits = new UnitSystem( newVal );
        }

        public void setResultPath( string newVal )
        {
            _ResultFilePath = newVal;
        }

        public int GetStep()
        {
            // Returns 0 whatever the solution holds.
            return 0;
        }

        /// <summary>
        /// Compares value by value, including the next-result key, so two solutions with the same
        /// results but a different creation history are unequal. Of the environment struct, only
        /// the raw EnvType code is compared, not EnvTypeEnum or EnvTypeStr. For each collection, a
        /// null on either side skips that comparison; otherwise the counts and then the items in
        /// order must match.
        /// </summary>
        public bool Equals( SolutionClass obj )
        {
            if ( this == null || obj == null )
                return false;

            if( !this._SolutionResultsKey.Equals( obj._SolutionResultsKey ) || !this._ResultFilePath.Equals( obj._ResultFilePath ) ||
                !this._ResultUnits.WBUnits.Equals( obj._ResultUnits.WBUnits ) || !this._MultiplicationFactor.Equals( obj._MultiplicationFactor ) ||
                !this._StartTimeFreq.Equals( obj._StartTimeFreq ) || !this._EndTimeFreq.Equals( obj._EndTimeFreq ) || !this._EnvironmentID.Equals( obj._EnvironmentID ) ||
                !this._Phase.Equals( obj._Phase ) || !this._Mode.Equals( obj._Mode ) || !this._MultipleSets.Equals( obj._MultipleSets ) ||
                !this._EnvironmentType.EnvType.Equals( obj._EnvironmentType.EnvType ) )
                return false;

            // Order matters: time points [1.0, 2.0] and [2.0, 1.0] are unequal.
            if (this._TimePoints != null && obj._TimePoints != null)
            {
                if (this._TimePoints.Count == obj._TimePoints.Count)
                {
                    for( int i = 0; i < this._TimePoints.Count; i++ )
                        if (!this._TimePoints[i].Equals(obj._TimePoints[i]))
                            return false;
                }
                else return false;
            }

            if (this._Substeps != null && obj._Substeps != null)
            {
                if (this._Substeps.Count == obj._Substeps.Count)
                {
                    for (int i = 0; i < this._Substeps.Count; i++)
                        if (!this._Substeps[i].Equals(obj._Substeps[i]))
                            return false;
                }
                else return false;
            }

            if (this._Steps != null && obj._Steps != null)
            {
                if (this._Steps.Count == obj._Steps.Count)
                {
                    for (int i = 0; i < this._Steps.Count; i++)
                        if (!this._Steps[i].Equals(obj._Steps[i]))
                            return false;
                }
                else return false;
            }

            if (this._AdditionalSolutionData != null && obj._AdditionalSolutionData != null)
            {
                if (this._AdditionalSolutionData.Length == obj._AdditionalSolutionData.Length)
                {
                    for (int i = 0; i < this._AdditionalSolutionData.Length; i++)
                        if (!this._AdditionalSolutionData[i].Equals(obj._AdditionalSolutionData[i]))
                            return false;
                }
                else return false;
            }

            // Results are compared by key, so equal results stored under different keys make the
            // solutions unequal.
            if (this._SolutionResults != null && obj._SolutionResults != null)
            {
                if (this._SolutionResults.Count == obj._SolutionResults.Count)
                {
                    foreach (KeyValuePair<int, SolutionResultClass> kvp in this._SolutionResults)
                    {
                        int key = kvp.Key;
                        // A key missing from obj makes the two unequal.
                        if (!obj._SolutionResults.ContainsKey(key) || !this._SolutionResults[key].Equals(obj._SolutionResults[key]))
                            return false;
                    }
                }
                else return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the layout Resume reads, field by field in this exact order; changing one side
        /// without the other misaligns every later read. Returns 1 on success. If a result's Save
        /// returns anything else, the loop stops and that code is returned.
        /// </summary>
        public int Save( BinaryWriter Writer )
        {
            int result = 1;
            Writer.Write( _SolutionResultsKey );
            // Each string is preceded by an extra Int32 length, in addition to the prefix
            // BinaryWriter.Write(string) writes itself. Resume reads that Int32 and discards it.
            Writer.Write( _ResultFilePath.Length );
            Writer.Write( _ResultFilePath );
            // Resume reads this value back as an Int32 and rebuilds the unit object from it.
            Writer.Write( _ResultUnits.WBUnits );
            Writer.Write( _MultiplicationFactor );
            Writer.Write( _StartTimeFreq );
            Writer.Write( _EndTimeFreq );
            Writer.Write( _EnvironmentID.Length );
            Writer.Write( _EnvironmentID );
            Writer.Write( _Phase );
            Writer.Write( _Mode );
            Writer.Write( _MultipleSets );
            // Only the raw code is stored. Resume rebuilds the index and the name through
            // setSimulationType.
            Writer.Write( _EnvironmentType.EnvType );

            // Each list is written as an Int32 count followed by its items, so a count of 0 writes
            // no items.
            Writer.Write( _TimePoints.Count );
            if( _TimePoints.Count > 0 )
            {
                foreach( double td in _TimePoints )
                {
                    double tmpTime = td;
                    Writer.Write( tmpTime );
                }
            }

            Writer.Write( _Substeps.Count );
            if( _Substeps.Count > 0 )
            {
                foreach( uint s in _Substeps )
                    Writer.Write( s );
            }

            Writer.Write( _Steps.Count );
            if( _Steps.Count > 0 )
            {
                foreach( uint s in _Steps )
                    Writer.Write( s );
            }

            // No additional data is written as a count of 0.
            Writer.Write( _AdditionalSolutionData == null ? 0 : _AdditionalSolutionData.Length );
            if( _AdditionalSolutionData != null && _AdditionalSolutionData.Length > 0 )
            {
                foreach( string d in _AdditionalSolutionData )
                {
                    Writer.Write( d.Length );
                    Writer.Write( d );
                }
            }

            // A failed result Save ends the loop, and the results after it are not written.
            Writer.Write( _SolutionResults.Count );
            if( _SolutionResults.Count > 0 )
            {
                foreach( KeyValuePair<int, SolutionResultClass> kvp in _SolutionResults )
                {
                    // The key is written before the result, and Resume gives the result that key again.
                    Writer.Write( kvp.Key );
                    result = kvp.Value.Save( Writer );
                    if( result != 1 )
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the layout Save writes. It appends to the current lists instead of replacing them,
        /// so it reproduces the saved state only on a newly constructed solution. Returns 1 on
        /// success, 0 when a result cannot be created, or a result's own code other than 1; both
        /// failure cases return at once.
        /// </summary>
        public int Resume( BinaryReader Reader )
        {
            int result = 1;
            int tvd = 0;
            uint tvu = 0;
            double tvu64 = 0;
            bool tvb = false;
            string tempstr = "";
            int sSubsteps = 0;
            int sSteps = 0;
            int sDataStrs = 0;
            int sResults = 0;
            int sTimePoints = 0;

            tvd = Reader.ReadInt32();
            // The key counter is set again once the results below have taken their saved keys.
            int savedResultsKey = tvd;
            _SolutionResultsKey = tvd;

            // The Int32 length before each string is read and thrown away, because ReadString uses
            // its own prefix.
            tvd = Reader.ReadInt32();
            tempstr = Reader.ReadString();
            _ResultFilePath = tempstr;

            tvd = Reader.ReadInt32();
            setResultUnits( tvd );

            tvu64 = Reader.ReadDouble();
            _MultiplicationFactor = tvu64;

            tvu64 = Reader.ReadDouble();
            _StartTimeFreq = tvu64;

            tvu64 = Reader.ReadDouble();
            _EndTimeFreq = tvu64;

            tvd = Reader.ReadInt32();
            tempstr = Reader.ReadString();
            _EnvironmentID = tempstr;

            tvu64 = Reader.ReadDouble();
            _Phase = tvu64;

            tvd = Reader.ReadInt32();
            _Mode = tvd;

            tvb = Reader.ReadBoolean();
            _MultipleSets = tvb;

            tvd = Reader.ReadInt32();
            // _EnvironmentType is a field, not a property, so this call changes the stored struct
            // in place. It also restores EnvTypeEnum and EnvTypeStr.
            this._EnvironmentType.setSimulationType( tvd );

            tvd = Reader.ReadInt32();
            sTimePoints = tvd;
            // A count of 0 or less reads no items and leaves the list as it was.
            if( sTimePoints > 0 )
            {
                for(int i = 0; i < sTimePoints; i++ )
                {
                    tvu64 = Reader.ReadDouble();
                    _TimePoints.Add( tvu64 );
                }
            }
            
            tvd = Reader.ReadInt32();
            sSubsteps = tvd;
            if( sSubsteps > 0 )
            {
                for(int i = 0; i < sSubsteps; i++ )
                {
                    tvu = Reader.ReadUInt32();
                    _Substeps.Add( tvu );
                }
            }

            tvd = Reader.ReadInt32();
            sSteps = tvd;
            if( sSteps > 0 )
            {
                for( int i = 0; i < sSteps; i++ )
                {
                    tvu = Reader.ReadUInt32();
                    _Steps.Add( tvu );
                }
            }

            tvd = Reader.ReadInt32();
            sDataStrs = tvd;
            if( sDataStrs > 0 )
            {
                // A count of 0 leaves _AdditionalSolutionData unchanged, which is null on a new
                // instance.
                _AdditionalSolutionData = new string[ sDataStrs ];
                for(int i = 0; i < sDataStrs; i++)
                {
                    tvd = Reader.ReadInt32();
                    tempstr = Reader.ReadString();
                    _AdditionalSolutionData[ i ] = tempstr;
                }
            }

            tvd = Reader.ReadInt32();
            sResults = tvd;
            if( sResults > 0 )
            {
                for( int i = 0; i < sResults; i ++ )
                {
                    tvd = Reader.ReadInt32();
                    // Each result takes back the key read just above.
                    _SolutionResultsKey = tvd;
                    // CreateResult stores the result under the key just read and moves the counter
                    // past it. Example: saved results under keys 1 and 3 come back under keys 1
                    // and 3.
                    SolutionResultClass newResult = CreateResult();
                    if( newResult != null )
                        result = newResult.Resume( Reader );
                    else
                    {
                        result = 0;
                        return result;
                    }
                    if( result != 1 )
                        return result;
                }
            }
            // Puts the counter back to its saved value, whatever order the keys were read in, so
            // the next created result continues the saved numbering. An early return above leaves
            // the counter at the last key read plus one.
            _SolutionResultsKey = savedResultsKey;
            
            return result;
        }
        #endregion

    }

    /// <summary>
    /// Most getters switch on EnvTypeEnum (1 static, 2 transient, 3 explicit, 4 modal, 5 harmonic,
    /// as set by setSimulationType). For kinds where the value does not apply, including random
    /// vibration, response spectrum and index 0, they return 0 or false.
    /// </summary>
    public class SolutionClass : SolutionClass_Base
    {
        public SolutionClass( DesignAssessment Parent ) : base ( Parent )
        { }

        #region Properties

        // String[] properties.

        public int AdditionalSolutionDataCount
        {
            // Gives 0 when no data has been set, so a loop from 1 to this count can call
            // AdditionalSolutionDataByColumn safely.
            get
            {
                if (_AdditionalSolutionData != null)
                {
                    return _AdditionalSolutionData.Length;
                }
                else
                {
                    return 0;
                }
            }
        }

        // ID property

        public int Id
        {
            get
            {
                // Parses the environment ID on each call. An ID that is not an integer string
                // makes Convert.ToInt32 throw FormatException.
                return Convert.ToInt32(_EnvironmentID);
            }
        }

        // Type properties

        public string Type
        {
            get
            {
                // Null for codes that setSimulationType leaves unnamed, when called on a new
                // struct.
                return _EnvironmentType.EnvTypeStr;
            }
        }

        // Units properties

        public string Units
        {
            get
            {
                return _ResultUnits.UnitsStr;
            }
        }

        // Result File properties

        public string ResultFilePath
        {
            get
            {
                return _ResultFilePath;
            }
        }

        // stepEndTime property, Time

        public double Time
        {
            // Returns the same value as StepEndTime: the end time for static, transient and
            // explicit solutions, and 0 for any other kind.
            get
            {
                switch (_EnvironmentType.EnvTypeEnum)
                {
                    case 1: //static
                        return _EndTimeFreq;

                    case 2: //transient
                        return _EndTimeFreq;

                    case 3: //explicit
                        return _EndTimeFreq;

                    default:
                        return 0;
                }
            }
        }

        // stepStartTime property

        public double StepStartTime
        {
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 1:	//static
                        return _StartTimeFreq;

                    case 2:	//transient
                        return _StartTimeFreq;

                    case 3:	//explicit
                        return _StartTimeFreq;

                    default:
                        return 0;
                }
            }
        }

        // stepEndTime property

        public double StepEndTime
        {
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 1:	//static
                        return _EndTimeFreq;

                    case 2:	//transient
                        return _EndTimeFreq;

                    case 3:	//explicit
                        return _EndTimeFreq;

                    default:
                        return 0;
                }
            }
        }

        // stepMinFrequency property, LoadFrequency

        public double StepMinFrequency
        {
            // For modal and harmonic solutions the pair holds frequencies. This returns the start;
            // StepMaxFrequency and Frequency both return the end.
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 4:	//modal
                        return _StartTimeFreq;

                    case 5:	//harmonic
                        return _StartTimeFreq;

                    default:
                        return 0;
                }
            }
        }

        // stepMaxFrequency property

        public double StepMaxFrequency
        {
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 4:	//modal
                        return _EndTimeFreq;

                    case 5:	//harmonic
                        return _EndTimeFreq;

                    default:
                        return 0;
                }
            }
        }

        // stepMaxFrequency property, LoadFrequency

        public double Frequency
        {
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 4:	//modal
                        return _EndTimeFreq;

                    case 5:	//harmonic
                        return _EndTimeFreq;

                    default:
                        return 0;
                }
            }
        }

        // stepMultiplicationFactor property, SusceptibilityAccelerationIn_G

        public double Coefficient
        {
            get
            {
                return _MultiplicationFactor;
            }
        }

        // Phase property

        public double Phase
        {
            // Only harmonic (index 5) has a phase. Other kinds give 0 even when _Phase holds a
            // loaded non-zero value.
            get
            {
                int eEnvType = _EnvironmentType.EnvTypeEnum;
                switch(eEnvType)
                {
                    case (5):
                        return _Phase;

                    default:
                        return 0;
                }
            }
        }

        // Mode property

        public int Mode
        {
            // Only modal (index 4) returns the stored mode.
            get
            {
                int eEnvType = _EnvironmentType.EnvTypeEnum;
                switch(eEnvType)
                {
                    case (4):
                        return _Mode;

                    default:
                        return 0;
                }
            }
        }

        // StepCount property

        public int StepCount
        {
            // Counts steps only for static and transient solutions. Explicit gets 0 here, although
            // SubstepCount does count its substeps.
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 1:	// static
                    case 2:	// transient
                        return _Steps.Count;
                
                    default:
                        return 0;
                }
            }
        }

        // stepTotalNoOfSubsteps property

        public int SubstepCount
        {
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 1:	// static
                    case 2:	// transient
                    case 3:	// explicit
                        return _Substeps.Count;

                    default:
                        return 0;
                }
            }
        }

        // MultipleSets property

        public bool MultipleSets
        {
            // Harmonic is included here, unlike in the step and substep counts.
            get
            {
                switch(_EnvironmentType.EnvTypeEnum)
                {
                    case 1:	// static
                    case 2:	// transient
                    case 3:	// explicit
                    case 5:	// Harmonic
                        return _MultipleSets;
                
                    default:
                        return false;
                }
            }
        }
        #endregion

        #region Methods

        // GetTimePoints method

        public double[] TimePoints()
        {
            // Returns a copy, so changes to the array do not reach the solution. An empty list
            // gives null and a level 2 warning, not an empty array.
            if( _TimePoints != null && _TimePoints.Count > 0 )
                return _TimePoints.ToArray();
            else
            {
                DAAssemblyException.GenerateWarning( 2, "No TimePoints were found in this Solution." );
                return null;
            }
        }

        public uint[] Substeps()
        {
            // Checks SubstepCount, not the list itself, so a modal or harmonic solution returns
            // null even when substeps were loaded.
            if( _Substeps != null && SubstepCount > 0 )
                return _Substeps.ToArray();
            else
            {
                DAAssemblyException.GenerateWarning( 2, "No Substeps were found in this Solution." );
                return null;
            }
        }
        
        // GetSteps method

        public uint[] Steps()
        {
            // Checks StepCount, so explicit, modal and harmonic solutions return null even when
            // steps were loaded.
            if( _Steps != null && StepCount > 0 )
                return _Steps.ToArray();
            else
            {
                DAAssemblyException.GenerateWarning( 2, "No Steps were found in this Solution." );
                return null;
            }
        }

        // GetAdditionalSolutionData method

        public String[] AdditionalSolutionData()
        {
            // Returns the stored array itself, not a copy, so a caller's edits change the
            // solution's data.
            if( _AdditionalSolutionData != null && _AdditionalSolutionData.Length > 0 )
                return _AdditionalSolutionData;
            else
            {
                DAAssemblyException.GenerateWarning( 2, "No Additional Solution Data was found in this Solution." );
                return null;
            }
        }

        /// <summary>
        /// Columns count from 1, so column 1 is element 0. Example: with two items, column 2 gives
        /// the second item, while column 3 gives an empty string and a warning.
        /// </summary>
        public String AdditionalSolutionDataByColumn( int Column )
        {
            if (Column < 1)
            {
                DAAssemblyException.GenerateWarning(1, "The Addition Solution Data Column specified is not valid, this must be a minimum of 1.", Column.ToString());
                return "";
            }

            string result = "";

            try
            {
                result = _AdditionalSolutionData[Column - 1];
            }
            catch
            {
                // A null array also ends up here, so missing data yields an empty string as well.
                DAAssemblyException.GenerateWarning(1, "The Column specified references outside of the AdditionalSolutionData array.", Column.ToString());
                result = "";
            }

            return result;
        }

        // Create SolutionResult methods

        public SolutionResultClass CreateSolutionResult()
        {
            try
            {
                // Follows the same steps as CreateResult, but turns a failure into an error report
                // and a null return. The key advances only after Add succeeds, so a failure does
                // not use up a key.
                SolutionResultClass newRes = new SolutionResultClass( this, _Parent.getWBPost(), _SolutionResultsKey, _ResultFilePath );
                _SolutionResults.Add( _SolutionResultsKey, newRes );
                _SolutionResultsKey += 1;
                return _SolutionResults[ _SolutionResultsKey - 1 ];
            }
            catch
            {
                DAAssemblyException.GenerateError( "Could not create a Solution Result." );
                return null;
            }
        }

        public SolutionResultClass CreateSolutionResult( string Name )
        {
            try
            {
                SolutionResultClass newRes = new SolutionResultClass( this, _Parent.getWBPost(), _SolutionResultsKey, _ResultFilePath );
                // Name is set before the result is stored, so a failure here adds nothing.
                newRes.Name = Name;
                _SolutionResults.Add( _SolutionResultsKey, newRes );
                _SolutionResultsKey += 1;
                return _SolutionResults[ _SolutionResultsKey - 1 ];
            }
            catch
            {
                DAAssemblyException.GenerateError( "Could not create a Solution Result.", Name );
                return null;
            }
        }

        public SolutionResultClass CreateSolutionResult( string Name, string Expression, string ResultType )
        {
            try
            {
                SolutionResultClass newRes = new SolutionResultClass( this, _Parent.getWBPost(), _SolutionResultsKey, _ResultFilePath );
                newRes.Name = Name;
                newRes.Expression = Expression;
                newRes.ResultType = ResultType;
                _SolutionResults.Add( _SolutionResultsKey, newRes );
                _SolutionResultsKey += 1;
                return _SolutionResults[ _SolutionResultsKey - 1 ];
            }
            catch
            {
                DAAssemblyException.GenerateError( "Could not create a Solution Result.", Name, Expression, ResultType );
                return null;
            }
        }

        // Create SolutionResults sets methods

        public SolutionResultClass[] CreateSolutionResultSets( int numSubSteps )
        {
            try
            {
                // Splits the start-to-end span into numSubSteps equal parts and puts one result at
                // the end of each part. Example: start 0, end 1 and numSubSteps 4 give results at
                // 0.25, 0.5, 0.75 and 1.0. The first result is one step past the start.
                double deltaTotal = _EndTimeFreq - _StartTimeFreq;
                double deltaPerStep = deltaTotal / numSubSteps;
                double ResultPos = _StartTimeFreq;

                for( int i = 0; i < numSubSteps; i ++ )
                {
                    // Positions build up by repeated addition, so the last one can differ from
                    // _EndTimeFreq by rounding.
                    ResultPos += deltaPerStep;
                    SolutionResultClass newRes = new SolutionResultClass( this, _Parent.getWBPost(), _SolutionResultsKey, _ResultFilePath );
                    newRes.ResultTimeFrequency = ResultPos;
                    _SolutionResults.Add( _SolutionResultsKey, newRes );
                    _SolutionResultsKey += 1;
                }

                // Returns every stored result, not only the ones just created. With numSubSteps 0
                // or less the loop does not run and only existing results come back; dividing a
                // double by zero gives infinity or NaN instead of throwing.
                SolutionResultClass[] newResults = new SolutionResultClass[ _SolutionResults.Values.Count ];
                _SolutionResults.Values.CopyTo( newResults, 0 );

                return newResults;
            }
            catch
            {
                // Results added before the failure stay stored, even though the method returns
                // null.
                DAAssemblyException.GenerateError( "Could not create a Solution Result Sets.", numSubSteps.ToString() );
                return null;
            }
        }

        public SolutionResultClass[] CreateSolutionResultSets( int numSubSteps, string Name )
        {
            try
            {
                // Uses the same spacing as the first overload, and every new result also gets this
                // Name.
                double deltaTotal = _EndTimeFreq - _StartTimeFreq;
                double deltaPerStep = deltaTotal / numSubSteps;
                double ResultPos = _StartTimeFreq;

                for( int i = 0; i < numSubSteps; i ++ )
                {
                    ResultPos += deltaPerStep;
                    SolutionResultClass newRes = new SolutionResultClass( this, _Parent.getWBPost(), _SolutionResultsKey, _ResultFilePath );
                    newRes.Name = Name;
                    newRes.ResultTimeFrequency = ResultPos;
                    _SolutionResults.Add( _SolutionResultsKey, newRes );
                    _SolutionResultsKey += 1;
                }

                SolutionResultClass[] newResults = new SolutionResultClass[ _SolutionResults.Values.Count ];
                _SolutionResults.Values.CopyTo( newResults, 0 );

                return newResults;
            }
            catch
            {
                DAAssemblyException.GenerateError( "Could not create a Solution Result Sets.", numSubSteps.ToString(), Name );
                return null;
            }
        }

        public SolutionResultClass[] CreateSolutionResultSets( int numSubSteps, string Name, string Expression, string ResultType )
        {
            try
            {
                // Uses the same spacing as the first overload, and every new result also gets this
                // Name, Expression and ResultType.
                double deltaTotal = _EndTimeFreq - _StartTimeFreq;
                double deltaPerStep = deltaTotal / numSubSteps;
                double ResultPos = _StartTimeFreq;

                for( int i = 0; i < numSubSteps; i ++ )
                {
                    ResultPos += deltaPerStep;
                    SolutionResultClass newRes = new SolutionResultClass( this, _Parent.getWBPost(), _SolutionResultsKey, _ResultFilePath );
                    newRes.Name = Name;
                    newRes.Expression = Expression;
                    newRes.ResultType = ResultType;
                    newRes.ResultTimeFrequency = ResultPos;
                    _SolutionResults.Add( _SolutionResultsKey, newRes );
                    _SolutionResultsKey += 1;
                }

                SolutionResultClass[] newResults = new SolutionResultClass[ _SolutionResults.Values.Count ];
                _SolutionResults.Values.CopyTo( newResults, 0 );

                return newResults;
            }
            catch
            {
                DAAssemblyException.GenerateError( "Could not create a Solution Result Sets.", numSubSteps.ToString(), Name, Expression, ResultType );
                return null;
            }
        }

        public SolutionResultClass[] SolutionResults()
        {
            if( _SolutionResults != null && _SolutionResults.Count > 0 )
            {
                // Builds a new array on each call, in the dictionary's enumeration order. The
                // result objects inside it are shared with the solution, not copied.
                List<SolutionResultClass> result = new List<SolutionResultClass>( _SolutionResults.Values );
                return result.ToArray();
            }
            else
            {
                DAAssemblyException.GenerateWarning( 2, "No Solution Results were found in this Solution." );
                return null;
            }
        }

        public SolutionResultClass[] SolutionResults( string Name )
        {
            if( _SolutionResults != null && _SolutionResults.Count > 0 )
            {
                List<SolutionResultClass> results = new List<SolutionResultClass>();

                // The name match ignores case by calling ToLower on both sides.
                foreach( SolutionResultClass res in _SolutionResults.Values )
                    if( res.Name.ToLower().Equals( Name.ToLower() ) )
                        results.Add( res );

                if( results.Count > 0 )
                    return results.ToArray();
                else
                    DAAssemblyException.GenerateWarning( 2, "No Solution Results were found in this Solution with the specified Name.", Name );
            }
            else
                DAAssemblyException.GenerateWarning( 2, "No Solution Results were found in this Solution." );

            return null;
        }

        public void Clear()
        {
            // Clears each result but keeps the results and their keys in place.
            foreach( KeyValuePair<int, SolutionResultClass> kvp in _SolutionResults )
            {
                kvp.Value.Clear();
            }
        }

        public void ClearSolutionResultSets()
        {
            foreach( KeyValuePair<int, SolutionResultClass> kvp in _SolutionResults )
            {
                kvp.Value.Clear();
            }
            // Removes all results but leaves the key counter as it is, so results created
            // afterwards continue the old numbering instead of restarting at 1.
            _SolutionResults.Clear();
        }

        #endregion

        #region DEPRECATED METHODS

        //Functional
        public int NoOfAdditionalSolutionData()
        {
            // Each deprecated method below emits its notice first and then returns what the member
            // named in the notice would return.
            string Info1 = "To obtain the Number of Additional Solution Data from the Solution class, use Solution.AdditionalSolutionDataCount.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            return AdditionalSolutionDataCount;
        }

        // get the environment name
        //Functional
        public string EnvironmentName()
        {
            string Info1 = "To obtain the Id from the Solution class, use Solution.Id.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            // Returns the raw ID string, whereas Id parses it to an integer.
            return _EnvironmentID;
        }

        //Functional
        public string getUnits()
        {
            string Info1 = "To obtain the Units from the Solution class, use Solution.Units.";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            return Units;
        }

        public DeprecatedSolutionResultClass getResult()
        {
            string Info1 = "This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the Solution class.";
            string Info2 = "Instead of using this function to obtain a SolutionResult, then calling getUnits() or ResultFilePath() on that SolutionResult, use Solution.Units and Solution.ResultFilePath.";

            DAAssemblyException.GenerateDeprecateWarning(Info1, Info2);
            // Builds a new wrapper on each call and keeps the latest one in _ResultDataDeprecated.
            return _ResultDataDeprecated = new DeprecatedSolutionResultClass( this );
        }

        /// <summary>
        /// Counts from 0, unlike AdditionalSolutionDataByColumn. An index outside the array, or a
        /// null array, gives null instead of an empty string.
        /// </summary>
        public string AdditionalSolutionData(int index)
        {
            string Info1 = "To obtain AdditionalSolutionData at position index from the Solution Class, use Solution.AdditionalSolutionData() and reference an index within the returned array, or use Solution.AdditionalSolutionDataByColumn( int Column ).";

            DAAssemblyException.GenerateDeprecateWarning(Info1);
            string result = "";

            try
            {
                result = _AdditionalSolutionData[index];
            }
            catch
            {
                DAAssemblyException.GenerateWarning(1, "The index specified references outside of the AdditionalSolutionData array.", index.ToString());
                return null;
            }

            return result;
        }
        #endregion
    }
}

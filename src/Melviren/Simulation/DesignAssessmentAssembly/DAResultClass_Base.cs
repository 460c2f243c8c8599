using System.Collections.Generic;
using System.IO;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Implementation of the DAResultClass base class.
    /// </summary>
    public class DAResultClass_Base
    {

        /// <summary>
        /// Constructor of DAResultClass_Base.
        /// </summary>
        /// <param name="Parent">
        /// The parent DesignAssessment instance the DAResult belongs to.
        /// </param>
        public DAResultClass_Base(DesignAssessment Parent)
        {
            _Parent = Parent;
            _Name = "";
            _Type = "";
            _SubType = "";

            // These defaults give an unsolved Elemental Scalar result until Init or the setters
            // change them.
            _DisplayType = "Elemental";
            _DisplayStyle = "Scalar";
            // The component style is kept as a code from 0 to 3, alongside the display-style
            // string. setComponentStyle and setDisplayStyle keep the two in step.
            _ResultComponentStyle = 0; // 0 Scalar 1 Vector 2 Tensor 3 Strain Tensor favour storage usage
            _SolvedState = false;
            _ResultUnitsType = new UnitTypes();
            _StepResult = new List<DAResultSetClass>();

            _Attributes = new List<AttributeClass>();

            _FirstResultSetCreated = false;
            // The warning flag starts cleared, so the first write to a solved result will warn.
            _ModifiedResultWarningGiven = false;
        }//end DAResultClass_Base

        /// <summary>
        /// Initalizes this DAResult object.
        /// </summary>
        /// <param name="Name">
        /// Type of result to be recorded, such as Displacement, Stress, Strain, etc.
        /// </param>
        /// <param name="Type">
        /// Type or subtype of results of this DAResult, X, Y, Z, Maximum.
        /// </param>
        /// <param name= "SubType">
        /// Type or subtype of results of this DAResult, X, Y, Z, Maximum.
        /// </param>
        /// <param name="State">
        /// Whether this DAResult has has been calculated (true), or still needs to be calculated (false).
        /// </param>
        /// <param name= "DisplayType">
        /// Whether the result istored by Element, Node or Element-Node based.
        /// </param>
        /// <param name= "DisplayStyle">
        /// What type of result, Scalar, Vector or Tensor.
        /// </param>
        /// <param name="DisplayUnits">
        /// What units this result defaults to for display.
        /// </param>
        public void Init(string Name, string Type, string SubType, bool State, string DisplayType, string DisplayStyle, string DisplayUnits)
        {
            _Name = Name;
            _Type = Type;
            _SubType = SubType;
            // State is taken as given, so a result can be initialised as already solved, which
            // then blocks all value writes on its result sets.
            _SolvedState = State;

            // Invalid type or style strings are reported and replaced with Elemental or Scalar, so
            // Init does not stop on bad input. A null string throws from ToLower instead.
            setDisplayType(DisplayType);
            setDisplayStyle(DisplayStyle);
            _ResultUnitsType.set(DisplayUnits); 
        }

        /// <summary>
        /// Whether or not a warning has been given from the GetResultTree function on whether refreshing invalid.
        /// </summary>
        internal bool ModifiedResultWarningGiven
        {
            // This flag is shared by all result sets of this result, so one warning covers writes
            // through any of them.
            get
            {
                return _ModifiedResultWarningGiven;
            }
            set
            {
                _ModifiedResultWarningGiven = value;
            }
        }

        /// <summary>
        /// Sets the DesignAssessment which this DAResult belongs to.
        /// </summary>
        /// <param name="Parent">
        /// The DesignAssessment that owns this DAResult.
        /// </param>
        internal void setParent(DesignAssessment Parent)
        {
            _Parent = Parent;
        }

        /// <summary>
        /// Adds a new AttributeClass instance to this DAResult object.
        /// </summary>
        /// <param name="newAttribute">
        /// The AttributeClass instance to be added.
        /// </param>
        public void AddAttribute(AttributeClass newAttribute)
        {
            _Attributes.Add(newAttribute);
        }

        /// <summary>
        /// Adds a new AttributeClass instance to this DAResult object.
        /// </summary>
        /// <returns>
        /// The AttributeClass instance which has been added.
        /// </returns>
        public AttributeClass AddAttribute()
        {
            // A new attribute is created with the owning DesignAssessment and appended. Attribute
            // order matters to ResultTypeName, Equals and Save.
            AttributeClass newAttribute = new AttributeClass(_Parent);
            _Attributes.Add(newAttribute);
            return newAttribute;
        }

        /// <summary>
        /// Checks whether or not this DAResult instance has been solved.
        /// </summary>
        /// <returns>
        /// True if this DAResult instance has been solved, false if the solve is still pending.
        /// </returns>
        public bool State()
        {
            return _SolvedState;
        }

        /// <summary>
        /// Sets the name of this DAResult instance.
        /// </summary>
        /// <param name="name">
        /// The name this instance should be set to.
        /// </param>
        public void setName(string name)
        {
            _Name = name;
        }

        /// <summary>
        /// The formatted name of this result instance formatted for output.
        /// 
        /// ResultType_SubType_Attribute1_Attribute2_.._AttributeN
        /// </summary>
        /// <returns>
        /// String of the formatted name of this DAResult.
        /// </returns>
        private string ResultTypeName()
        {
            // For example, Type "Stress", SubType "X" and attribute values "A" and "B" give
            // "Stress_X_A_B". With no attributes, the name is Type and SubType joined by a single
            // underscore.
            string retVal = "";
            retVal += _Type;
            retVal += "_";
            retVal += _SubType;

            for (int index = 0; index != _Attributes.Count; ++index)
            {
                retVal += "_";
                retVal += _Attributes[index].ValueAsString;
            }

            return retVal;
        }

        /// <summary>
        /// Sets the ComponentStyle or Result Style of this DAResult.
        /// </summary>
        /// <param name="ComponentStyle">
        /// Int representation of the style of this DAResult.
        /// 0: Scalar
        /// 1: Vector
        /// 2: Tensor
        /// 3: StrainTensor
        /// </param>
        internal void setComponentStyle(int ComponentStyle)
        {
            // The string and the code are always set together. An unknown code is reported and
            // falls back to Scalar with code 0.
            switch (ComponentStyle)
            {
                case 0: _DisplayStyle = "Scalar"; _ResultComponentStyle = 0; break;
                case 1: _DisplayStyle = "Vector"; _ResultComponentStyle = 1; break;
                case 2: _DisplayStyle = "Tensor"; _ResultComponentStyle = 2; break;
                case 3: _DisplayStyle = "StrainTensor"; _ResultComponentStyle = 3; break;
                default:
                    _DisplayStyle = "Scalar"; _ResultComponentStyle = 0;
                    DAAssemblyException.GenerateError("Display component style not found: " + ComponentStyle + " - (Valid styles are: 0=Scalar, 1=Vector, 2=Tensor and 3=StrainTensor)");
                    break;
            }
        }

        /// <summary>
        /// Sets the DisplayStyle of this DAResult.
        /// </summary>
        /// <param name="DisplayStyle">
        /// String representation of the style of this DAResult.
        /// Scalar
        /// Vector
        /// Tensor
        /// StrainTensor
        /// </param>
        internal void setDisplayStyle(string DisplayStyle)
        {
            // The match ignores case, but the caller's own spelling is stored. The only exception
            // is that both strain-tensor spellings are normalised to "StrainTensor".
            switch (DisplayStyle.ToLower())
            {
                case "scalar": _DisplayStyle = DisplayStyle; _ResultComponentStyle = 0; break;
                case "vector": _DisplayStyle = DisplayStyle; _ResultComponentStyle = 1; break;
                case "tensor": _DisplayStyle = DisplayStyle; _ResultComponentStyle = 2; break;
                case "straintensor":
                case "tensorstrain": _DisplayStyle = "StrainTensor"; _ResultComponentStyle = 3; break;
                // An empty string is accepted as a scalar, and the empty display style is kept as
                // given.
                case "": _DisplayStyle = DisplayStyle; _ResultComponentStyle = 0; break;
                default:
                    _DisplayStyle = "Scalar"; _ResultComponentStyle = 0;
                    DAAssemblyException.GenerateError("Display style not found: " + DisplayStyle + " - (Valid styles are: Scalar, Vector, Tensor and StrainTensor)");
                    break;
            }
        }

        /// <summary>
        /// Sets the display type (Nodal or Elemental based) for this DAResult object.
        /// </summary>
        /// <param name="DisplayTypeString">
        /// Whether the result is Nodal or Elemental based. (i.e Stress vs. Pressure)
        /// </param>
        internal void setDisplayType(string DisplayTypeString)
        {
            // Five spellings are accepted, including "elemcont" and the empty string, and the
            // caller's casing is stored. The error text lists only three of them.
            if (DisplayTypeString.ToLower() == "elementnodal" || DisplayTypeString.ToLower() == "elemental" || DisplayTypeString.ToLower() == "nodal" || DisplayTypeString.ToLower() == "elemcont" || DisplayTypeString.ToLower() == "")
            {
                _DisplayType = DisplayTypeString;
            }
            else
            {
                DAAssemblyException.GenerateError("Display type not found: " + DisplayTypeString + " - (Valid types are: Elemental, Nodal, and ElementNodal)");
                // The fallback is applied after reporting, so the object is always left with a
                // usable display type.
                _DisplayType = "Elemental";
            }
        }

        /// <summary>
        /// Copies the properties and results from the newDAResult instance into this DAResult instance.
        /// </summary>
        /// <param name="newDAResult">
        /// The DAResult object to make a copy of.
        /// </param>
        internal void CopyDAResult(DAResultClass newDAResult)
        {
            // The display strings are copied as they are, while the style code goes through
            // setComponentStyle, so an unknown code is reported and reset to Scalar.
            _DisplayType = newDAResult._DisplayType;
            _DisplayStyle = newDAResult._DisplayStyle;
            setComponentStyle(newDAResult._ResultComponentStyle);

            if (null != newDAResult._StepResult & newDAResult._StepResult.Count > 0)
            {
                foreach (DAResultSetClass entry in newDAResult._StepResult)
                {
                    // The same result-set instances are appended, not copies. Sets already present
                    // are kept, so two results may end up sharing sets.
                    _StepResult.Add(entry);
                }
                _FirstResultSetCreated = true;
            }
        }

        /// <summary>
        /// Clears all result data, and returns the result to an unsolved state.
        /// </summary>
        internal void ClearDAResult()
        {
            // Each set is cleared before the list is emptied. The result is marked unsolved even
            // when there were no sets.
            if (_StepResult != null && _StepResult.Count > 0)
            {
                foreach (DAResultSetClass entry in _StepResult)
                {
                    entry.ClearDAResultSet();
                }
                _StepResult.Clear();
            }
            _SolvedState = false;
        }

        /// <summary>
        /// Compares two DAResult instances to determine whether they are equal.
        /// </summary>
        /// <param name="obj">
        /// The object to compare this DAResult instance to.
        /// </param>
        /// <param name="CompareState">
        /// Whether to check if both DAResults are both solved or unsolved.
        /// </param>
        /// <returns>
        /// True if this DAResult instance is the same as the supplied object. False if otherwise.
        /// </returns>
        internal bool Equals(DAResultClass obj, bool CompareState)
        {
            if (this == null || obj == null)
                return false;

            // Name and DisplayStyle do not take part in the comparison. Two results that differ
            // only in name are equal.
            if (!_Type.Equals(obj._Type) || !_SubType.Equals(obj._SubType) || !_DisplayType.Equals(obj._DisplayType)
                || !_ResultUnitsType.get().Equals(obj._ResultUnitsType.get()) || !_ResultComponentStyle.Equals(obj._ResultComponentStyle))
                return false;

            // The solved state is compared only when CompareState is requested.
            if (CompareState && !_SolvedState.Equals(obj._SolvedState))
                return false;

            // Attributes must match one by one in the same order. If either list is null,
            // attributes are not compared at all.
            if (_Attributes != null && obj._Attributes != null)
            {
                if (_Attributes.Count == obj._Attributes.Count)
                {
                    for (int count = 0; count < _Attributes.Count; ++count)
                    {
                        if (!_Attributes[count].Equals(obj._Attributes[count]))
                            return false;
                    }
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the current state of this DAResult instance to the supplied BinaryWriter. Also all child instances of this DAResult instance will be saved with this one.
        /// </summary>
        /// <param name="Writer">
        /// BinaryWriter where the data will be saved to.
        /// </param>
        internal int Save(BinaryWriter Writer)
        {
            int retVal = 1;

            // Every string is written as an explicit Int32 length followed by BinaryWriter's own
            // length-prefixed string. Resume reads both, in the same order, so the two methods
            // must change together.
            Writer.Write(_Name.Length);
            Writer.Write(_Name);
            Writer.Write(_Type.Length);
            Writer.Write(_Type);
            Writer.Write(_SubType.Length);
            Writer.Write(_SubType);
            Writer.Write(_DisplayType.Length);
            Writer.Write(_DisplayType);

            // The composed name is written for readers of the file only. Resume reads it and
            // discards it, because it can be rebuilt from Type, SubType and the attributes.
            string tempString = ResultTypeName();
            Writer.Write(tempString.Length);
            Writer.Write(tempString);

            Writer.Write((int)_ResultUnitsType.get());
            Writer.Write(_ResultComponentStyle);

            // Each collection is written as a count followed by its items. Saving stops at the
            // first child that does not return 1, leaving the stream partly written.
            Writer.Write(_StepResult.Count);
            if (_StepResult.Count > 0)
            {
                foreach (DAResultSetClass currentResults in _StepResult)
                {
                    retVal = currentResults.Save(Writer);
                    if (retVal != 1)
                        return retVal;
                }
            }

            Writer.Write(_Attributes.Count);
            if (_Attributes.Count > 0)
            {
                foreach (AttributeClass entry in _Attributes)
                {
                    retVal = entry.Save(Writer);
                    if (retVal != 1)
                        return retVal;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Loads in a previous DAResult instance out of the supplied BinaryReader instance.
        /// </summary>
        /// <param name="Reader">
        /// BinaryReader where the previous results will be read in from.
        /// </param>
        internal int Resume(BinaryReader Reader)
        {
            int retVal = 1;

            int tempSize = 0;
            string tempString = "";

            int numResultSets = 0;
            int numAttributes = 0;

            // The stored lengths are read to keep the stream position in line, and are otherwise
            // unused.
            tempSize = Reader.ReadInt32();
            tempString = Reader.ReadString();
            _Name = tempString;

            tempSize = Reader.ReadInt32();
            tempString = Reader.ReadString();
            _Type = tempString;

            tempSize = Reader.ReadInt32();
            tempString = Reader.ReadString();
            _SubType = tempString;

            tempSize = Reader.ReadInt32();
            tempString = Reader.ReadString();
            _DisplayType = tempString;

            // This is the saved composed type name, which is skipped here.
            tempSize = Reader.ReadInt32();
            tempString = Reader.ReadString();


            tempSize = Reader.ReadInt32();
            _ResultUnitsType.set(tempSize);

            // The component style must be read before the result sets, because each set is built
            // with it.
            tempSize = Reader.ReadInt32();
            setComponentStyle(tempSize);

            tempSize = Reader.ReadInt32();
            numResultSets = tempSize;
            if (numResultSets > 0)
            {
                for (int count = 0; count < numResultSets; ++count)
                {
                    // Each set is built with this result as its parent and with the parent's
                    // current mesh, so the mesh must be in place before resuming.
                    DAResultSetClass newResultSet = new DAResultSetClass((DAResultClass)this, _Parent.MeshData, _ResultComponentStyle, _DisplayType);
                    if (null != newResultSet)
                    {
                        retVal = newResultSet.Resume(Reader);
                        // The set is added even when its Resume fails, and loading then stops with
                        // that return value.
                        _StepResult.Add(newResultSet);
                        _FirstResultSetCreated = true;
                    }
                    else
                        retVal = 0;

                    if (retVal != 1)
                        return retVal;
                }
            }

            tempSize = Reader.ReadInt32();
            numAttributes = tempSize;
            if (numAttributes > 0)
            {
                for (int count = 0; count < numAttributes; ++count)
                {
                    // Attributes are appended after any that already exist, using AddAttribute so
                    // that each gets the owning DesignAssessment.
                    AttributeClass newAttribute = AddAttribute();
                    if (null != newAttribute)
                        retVal = newAttribute.Resume(Reader);
                    else
                        retVal = 0;

                    if (retVal != 1)
                        return retVal;
                }
            }

            // A result is marked solved only when every set and attribute has loaded, since any
            // failure returns before this point.
            _SolvedState = true;
            return retVal;
        }


        /// <summary>
        /// The DesignAssessment instance this DAResult belongs to.
        /// </summary>
        protected DesignAssessment _Parent;
        /// <summary>
        /// The name of this DAResult instance.
        /// </summary>
        protected string _Name;
        /// <summary>
        /// The Type property of this DAResult instance.
        /// </summary>
        protected string _Type;
        /// <summary>
        /// The SubType property of this DAResult instance.
        /// </summary>
        protected string _SubType;

        /// <summary>
        /// The DisplayType property of this DAResult instance.
        /// </summary>
        protected string _DisplayType;
        /// <summary>
        /// The DisplayStyle of this DAResult instance.
        /// </summary>
        protected string _DisplayStyle;
        /// <summary>
        /// The solved state of this DAResult instance. True if the results have been calculated. False if this result is still unsolved.
        /// </summary>
        protected bool _SolvedState;
        /// <summary>
        /// The Component Style of this DAResult instance.
        /// </summary>
        protected int _ResultComponentStyle;

        /// <summary>
        /// The ResultsUnitsType object for this DAResult instance.
        /// </summary>
        protected UnitTypes _ResultUnitsType;

        /// <summary>
        /// The list of results for this DAResult instance.
        /// </summary>
        protected List<DAResultSetClass> _StepResult;

        /// <summary>
        /// A list of all attributes belonging to this DAResult instance. These are added as = filters as nested generators are performed.
        /// </summary>
        protected List<AttributeClass> _Attributes;

        /// <summary>
        /// Flag for whether the first result has been created for this DAResult instance yet.
        /// </summary>
        protected bool _FirstResultSetCreated;
        /// <summary>
        /// Flag for whether a warning has been given in the GetResultTree method, about issues with refreshing the DAResult object.
        /// </summary>
        public bool _ModifiedResultWarningGiven;
    }
}

/*
 * Wraps one design-assessment result: its name, type, display settings and units, an ordered list
 * of result sets and a list of attributes, all held in base-class fields. The solved state
 * (IsUpToDate) governs every change. While a result is solved, unit assignments and result-set
 * creation are refused with a warning, and creation returns the first existing set instead.
 * Lookups report problems as DAAssemblyException warnings and return null instead of throwing, so
 * callers must check for null. Deprecated members raise a deprecation warning and then delegate to
 * the current API.
 */
using Ans.Simulation.DesignAssessmentAssembly;
using System;
using System.Linq;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    public class DAResultClass : DAResultClass_Base
    {
        #region .Constructors

        /// <summary>
        /// Hands the owning DesignAssessment to the base class; result-set creation later reads
        /// mesh data from _Parent.
        /// </summary>
        public DAResultClass(DesignAssessment Parent)
            : base(Parent)
        {
        }

        #endregion

        #region .DotNet Interface

        #region .Properties
        public string TreeName
        {
            get
            {
                return _Name;
            }
        }

        public string XmlType
        {
            get
            {
                return _Type;
            }
        }

        public string XmlSubType
        {
            get
            {
                return _SubType;
            }
        }

        /// <summary>
        /// Counts the same _StepResult list that DAResultSets and DAResultSet(int) read.
        /// </summary>
        public int DAResultSetCount
        {
            get
            {
                return _StepResult.Count;
            }
        }

        public int AttributeCount
        {
            get
            {
                return _Attributes.Count;
            }
        }

        public string DisplayStyle
        {
            get
            {
                return _DisplayStyle;
            }
        }

        public string DisplayType
        {
            get
            {
                return _DisplayType;
            }
        }

        /// <summary>
        /// Units are read and written through _ResultUnitsType; because the setter is refused on a
        /// solved result, units must be set before solving or after the result is cleared.
        /// </summary>
        public string DisplayUnits
        {
            get
            {
                return _ResultUnitsType.getString();
            }
            set
            {
                // A solved result is locked: the new value is dropped, and
                // _ModifiedResultWarningGiven stops later blocked changes from repeating the
                // warning.
                if (IsUpToDate)
                {
                    if (!_ModifiedResultWarningGiven)
                    {
                        DAAssemblyException.GenerateWarning(1, "Can not modify '" + TreeName + "' as it is a fully solved result. Clear the result first to modify it.");

                        _ModifiedResultWarningGiven = true;
                    }
                }
                else
                {
                    _ResultUnitsType.set(value);
                }
            }
        }

        /// <summary>
        /// Mirrors _SolvedState; each mutating member in this class checks it before changing
        /// anything.
        /// </summary>
        public bool IsUpToDate
        {
            get
            {
                return _SolvedState;
            }
        }
        #endregion
        /// <summary>
        /// Creates a DAResultSet on the DAResult object and returns a reference to it.
        /// </summary>
        public DAResultSetClass CreateDAResultSet()
        {
            // On a solved result no set is created; the first existing set (index 0) comes back,
            // or null if there is none, so only IsUpToDate tells a refused creation from a fresh
            // one.
            if (IsUpToDate)
            {
                if (!_ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _ModifiedResultWarningGiven = true;
                }

                if (_StepResult != null && _StepResult.Count > 0)
                {
                    return _StepResult[0];
                }
                else { return null; }
            }
            else
            {
                try
                {
                    // This overload never changes the display type or style, so the new set gets
                    // the parent's mesh data and whatever _ResultComponentStyle and _DisplayType
                    // are stored now.
                    DAResultSetClass retVal = new DAResultSetClass(this, this._Parent.MeshData, this._ResultComponentStyle, this._DisplayType);

                    _StepResult.Add(retVal);
                    // Marks the display type and style as fixed; from now on, the overload taking
                    // a style and type only compares against them.
                    _FirstResultSetCreated = true;
                    return retVal;
                }
                catch
                {
                    // Any exception from construction or from the add is reported through
                    // GenerateError, followed by a null return; _FirstResultSetCreated stays
                    // unchanged.
                    DAAssemblyException.GenerateError("Could not create a DAResultSet.");
                    return null;
                }
            }
        }

        public DAResultSetClass CreateDAResultSet(string DisplayStyle, string DisplayType)
        {
            if (IsUpToDate)
            {
                if (!_ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _ModifiedResultWarningGiven = true;
                }

                if (_StepResult != null && _StepResult.Count > 0)
                {
                    return _StepResult[0];
                }
                else { return null; }
            }
            else
            {
                try
                {
                    // Only the first set created on this result may set the type and style, with
                    // type applied before style. Either overload sets _FirstResultSetCreated, so
                    // if CreateDAResultSet() made the first set, this branch is skipped from then
                    // on and the values already stored stay fixed.
                    if (!_FirstResultSetCreated)
                    {
                        this.setDisplayType(DisplayType);
                        this.setDisplayStyle(DisplayStyle);
                    }
                    else
                    {
                        // Example: a first call with style S1 and type T1 stores both; a later
                        // call with S1 and T2 reaches this warning, and the set built below still
                        // uses T1. The != comparison is ordinal and case-sensitive, so a
                        // difference only in case also warns.
                        if (DisplayType != _DisplayType || DisplayStyle != _DisplayStyle)
                        {
                            DAAssemblyException.GenerateWarning(1, "Attempted to create multiple DAResultSets with different display types or styles. This is not applicable to a single DAResult. The style and type will remain their previous values.");
                        }
                    }

                    DAResultSetClass retVal = new DAResultSetClass(this, this._Parent.MeshData, this._ResultComponentStyle, this._DisplayType);

                    _StepResult.Add(retVal);
                    _FirstResultSetCreated = true;
                    return retVal;
                }
                catch
                {
                    // The requested style and type go with the error so the failing pair is
                    // reported; if the failure came after setDisplayType or setDisplayStyle ran,
                    // those values are already stored.
                    DAAssemblyException.GenerateError("Could not create a DAResultSet.", DisplayStyle, DisplayType);
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns all the DAResultSet objects this DAResult class has access to as a single array.
        /// </summary>
        public DAResultSetClass[] DAResultSets()
        {
            // Builds a new array from the list, so replacing entries in it leaves this result's
            // sets unchanged; an empty list yields a level-2 warning and null, not an empty array.
            if (_StepResult != null && _StepResult.Count > 0)
            {
                return _StepResult.ToArray();
            }
            else
            {
                DAAssemblyException.GenerateWarning(2, "No DAResultSets were found in this DAResult.");
                return null;
            }
        }

        /// <summary>
        /// Returns a DAResultSet object with a DAResultSet.SetNumber matching the SetNumber parameter.
        /// </summary>
        public DAResultSetClass DAResultSet(int SetNumber)
        {
            DAResultSetClass retVal;

            // SetNumber is one-based, so SetNumber 1 reads index 0. Values below 1 stop here;
            // values past the end, e.g. 4 with three sets (index 3), are caught below and also
            // return null with a warning.
            if (SetNumber < 1)
            {
                DAAssemblyException.GenerateWarning(1, "The DAResultSet SetNumber specified is not valid, this must be a minimum of 1.", SetNumber.ToString());
                return null;
            }

            try
            {
                retVal = _StepResult[SetNumber - 1];
            }
            catch
            {
                DAAssemblyException.GenerateWarning(1, "The SetNumber specified references outside of the DAResultSets array.", SetNumber.ToString());
                return null;
            }

            return retVal;
        }

        /// <summary>
        /// Returns all the AttributeClass objects this DAResult class has access to as a single array.
        /// </summary>
        public AttributeClass[] Attributes()
        {
            if (_Attributes != null && _Attributes.Count > 0)
            {
                return _Attributes.ToArray();
            }
            else
            {
                DAAssemblyException.GenerateWarning(2, "No Attributes were found in this DAResult.");
                return null;
            }
        }

        /// <summary>
        /// Returns an AttributeClass object at position index in the DAResult.Attributes array.
        /// </summary>
        public AttributeClass Attribute(int index)
        {
            AttributeClass retVal;

            // Unlike DAResultSet(int), the index here is zero-based. An empty list gives a level-2
            // warning, and an index outside 0 to Count-1 gives a level-1 warning; both return
            // null.
            try
            {
                if (_Attributes != null && _Attributes.Count > 0)
                {
                    retVal = _Attributes[index];
                }
                else
                {
                    DAAssemblyException.GenerateWarning(2, "No Attributes were found in this DAResult.");
                    return null;
                }
            }
            catch
            {
                DAAssemblyException.GenerateWarning(1, "The index specified references outside of the Attributes array.", index.ToString());
                return null;
            }

            return retVal;
        }

        /// <summary>
        /// Returns an AttributeClass object whose AttributeName matches XmlName, ignoring case.
        /// </summary>
        public AttributeClass Attribute(string XmlName)
        {
            // Both names are lowercased, so "Stress" matches "STRESS"; if names repeat, the first
            // match in list order wins. A miss or an empty list gives a level-2 warning and null.
            if (_Attributes != null && _Attributes.Count > 0)
            {
                foreach (AttributeClass tempAttribute in _Attributes)
                {
                    if (tempAttribute.AttributeName.ToLower().Equals(XmlName.ToLower()))
                    {
                        return tempAttribute;
                    }
                }

                DAAssemblyException.GenerateWarning(2, "No Attributes were found in this DAResult with the specified XmlName.", XmlName);
            }
            else
            {
                DAAssemblyException.GenerateWarning(2, "No Attributes were found in this DAResult.");
            }

            return null;
        }
        #endregion
        #region .Deprecated

        /// <summary>
        /// Deprecated, Use TreeName.
        /// </summary>
        public string Name()
        {
            //Deprecation Warning
            string Notes = "To obtain the Name from the DAResult class, use DAResult.TreeName.";
            // Like every member in this region, this warns on each call before returning the
            // current equivalent.
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return TreeName;
        }

        /// <summary>
        /// Deprecated, Use XmlType.
        /// </summary>
        public string Type()
        {
            //Deprecation Warning
            string Notes = "To obtain the Type from the DAResult class, use DAResult.XmlType.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return XmlType;
        }

        /// <summary>
        /// Deprecated, Use XmlSubType.
        /// </summary>
        public string SubType()
        {
            //Deprecation Warning
            string Notes = "To obtain the SubType from the DAResult class, use DAResult.XmlSubType.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return XmlSubType;
        }

        /// <summary>
        /// Deprecated, Use DAResultSetCount.
        /// </summary>
        public int NoOfSteps()
        {
            //Deprecation Warning
            string Notes = "To obtain the Number of Result Sets in this DAResult class, use DAResult.DAResultSetCount.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return DAResultSetCount;
        }

        /// <summary>
        /// Deprecated, Use CreateDAResultSet().
        /// </summary>
        public DAResultSetClass AddStepResult()
        {
            //Deprecation Warning
            string Notes = "To create a Result Set in this DAResult class, use DAResult.CreateDAResultSet().";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            // Delegates to the overload without style and type, so the new set uses the stored
            // display settings and follows the same solved-state rules.
            return CreateDAResultSet();
        }

        /// <summary>
        /// Deprecated, Use CreateDAResultSet().
        /// </summary>
        public void AddStepResult(DAResultSetClass newStepResult)
        {
            //Deprecation Warning
            string Notes = "This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResult class.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            if (IsUpToDate)
            {
                if (!_ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _ModifiedResultWarningGiven = true;
                }
            }
            else
            {
                // Adds the caller's set as given without setting _FirstResultSetCreated, so a
                // later CreateDAResultSet(style, type) can still set the display type and style.
                _StepResult.Add(newStepResult);
            }
        }

        /// <summary>
        /// Deprecated, Use DAResultSets().
        /// </summary>
        public DAResultSetClass[] StepResult()
        {
            //Deprecation Warning
            string Notes = "To obtain the Result Sets from the DAResult class, use DAResult.DAResultSets().";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            // On an empty result the caller sees two warnings, this deprecation warning and the
            // level-2 warning from DAResultSets, and then gets null.
            return DAResultSets();
        }

        /// <summary>
        /// Deprecated, Use DAResultSets().
        /// </summary>
        public DAResultSetClass StepResult(int index)
        {
            DAResultSetClass retVal;

            //Deprecation Warning
            string Notes = "To obtain a DAResultSet at position index from the DAResult class, use DAResult.DAResultSets() and reference an index within the returned array.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            try
            {
                // Zero-based, unlike DAResultSet(int): StepResult(0) returns the same object as
                // DAResultSet(1). An out-of-range index is caught and returns null.
                retVal = _StepResult[index];
            }
            catch
            {
                DAAssemblyException.GenerateWarning(1, "The index specified references outside of the DAResultSet array.", index.ToString());
                return null;
            }

            return retVal;
        }

        /// <summary>
        /// Deprecated, Use AttributeCount.
        /// </summary>
        public int NoOfAttributes()
        {
            //Deprecation Warning
            string Notes = "To obtain the Number of Attributes from the DAResult class, use DAResult.AttributeCount.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return AttributeCount;
        }
        #endregion
    }
}

using System.Collections.Generic;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Implementation of the DAResultSetClass class.
    /// </summary>
    public class DAResultSetClass : DAResultSetClass_Base
    {

        /// <summary>
        /// Constructor of DAResultSetClass.
        /// </summary>
        /// <param name="Parent">
        /// The DAResultClass instance this DAResultSetClass instance belongs to. 
        /// </param>
        /// <param name="MeshData">
        /// The GeometryMeshDataClass instance which is the reference geometry/mesh. 
        /// </param>
        /// <param name="ResultDisplayStyle">
        /// The style of the result. Can be scalar, vector or tensor
        /// </param>
        /// <param name="DisplayTypeString">
        /// Type of result, nodal or elemental.
        /// </param>
        public DAResultSetClass(DAResultClass Parent, GeometryMeshDataClass MeshData, int ResultDisplayStyle, string DisplayTypeString)
            : base(Parent, MeshData, ResultDisplayStyle, DisplayTypeString)
        {
        }

        /// <summary>
        /// Gets or sets the prescribed step value for this DAResultSet.
        /// </summary>
        /// <value>
        /// Load step value of the result being calculated or used. For Transient this is Time. For Static problems, this is Load Factor. For Modal problems, this is Frequency. 
        /// </value>
        public double SubstepValue
        {
            get
            {
                return _SubstepValue;
            }
            set
            {
                _SubstepValue = value;
            }
        }
        /// <summary>
        /// This method sets the values for all components of an element. Values are for the elemental result type.  Values are in the order of X, Y and Z direction for a vector and XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0. 
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element whose values are supposed to be set. Values are set for all the components. 
        /// </param>
        /// <param name="Values" >
        /// An array of double values to be set the result's elemental value of the componets. The values are in the order of X, Y and Z direction for a vector and XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0.
        /// </param>
        public void SetElementalValues(int ElementId, double[] Values)
        {
            // A fully solved parent rejects every write. The warning is raised only once per
            // parent, until ModifiedResultWarningGiven is reset, so bulk writes do not flood the
            // log.
            if (_Parent.IsUpToDate)
            {
                if (!_Parent.ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + _Parent.TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _Parent.ModifiedResultWarningGiven = true;
                }
                return;
            }
            // A null or empty array is reported as an error and nothing is written. This check
            // comes after the solved-state check, so a solved result never reports it.
            if (Values == null || Values.Length == 0)
            {
                DAAssemblyException.GenerateError("Elemental values have not been set as the Values array specified is not valid.", ElementId.ToString());
                return;
            }

            // Components are numbered from 1, while Values is indexed from 0, so component i takes
            // Values[i - 1]. For example, for a vector, Values {1.0, 2.0, 3.0} sets X=1.0, Y=2.0
            // and Z=3.0.
            for (int i = 1; i <= Values.Length; i++)
            {
                // Entries beyond _NoOfResultComponents are not stored, and each one raises its own
                // warning, while the leading entries are still written. For example, a scalar
                // given three values stores the first and warns for components 2 and 3. A shorter
                // array leaves the trailing components unchanged.
                if (i <= _NoOfResultComponents && getElementalValueStruct(ElementId, i) != null)
                {
                    // There is no try here, so an exception from the lookup or from setValue
                    // reaches the caller instead of being turned into a logged error.
                    getElementalValueStruct(ElementId, i).setValue(Values[i - 1]);
                }
                else
                {
                    DAAssemblyException.GenerateWarning(1, "Elemental value for ElementId = " + ElementId.ToString() + " Component = " + i.ToString() + " has not been set.");
                }

            }//end of iteration of the Values array

        }

        /// <summary>
        /// This method retrieves the elemental values.  Values are in the order of X, Y and Z direction for a vector and XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0.
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element whose values are supposed to be retrieved. Value is retrieved for all the components. 
        /// </param>
        ///<Returns>
        /// double[]: one value for each component of the result
        ///</Returns>
        public double[] GetElementalValues(int ElementId)
        {
            try
            {
                // The returned array always has one slot per result component. A slot whose value
                // struct is missing stays at 0.0 and only a warning is raised.
                double[] Values = new double[_NoOfResultComponents];

                for (int i = 1; i <= _NoOfResultComponents; i++)
                {//get each value
                    // Each component of an elemental result has its own value struct, looked up by
                    // element and 1-based component number.
                    if (getElementalValueStruct(ElementId, i) != null)
                    {
                        Values[i - 1] = getElementalValueStruct(ElementId, i).ValueDouble;
                    }
                    else
                    {
                        DAAssemblyException.GenerateWarning(1, "Elemental value for ElementId = " + ElementId.ToString() + " Component = " + i.ToString() + " can not be retrieved.");
                    }
                }

                return Values;

            }//end try
            catch
            {
                DAAssemblyException.GenerateError("Elemental Values could not be retrieved for the specified ElementId.", ElementId.ToString());
                return null;
            }

        }

        /// <summary>
        /// This method sets the values for a single component of an element based on ComponentNumber.  Values are for the elemental result type, in the order of X, Y and Z direction for a vector and XX, YY, ZZ, XY, YZ, ZX for a tensor result. 
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element whose values are supposed to be set.
        /// </param>
        /// <param name="ComponentNumber" >
        /// Which component is to set. in the order of X, Y and Z direction for a vector and XX, YY, ZZ, XY, YZ, ZX for a tensor result.
        /// </param>
        /// <param name="Value" >
        /// Value to be set for of the ComponentNumber
        /// </param>
        public void SetElementalValue(int ElementId, int ComponentNumber, double Value)
        {
            if (_Parent.IsUpToDate)
            {
                if (!_Parent.ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + _Parent.TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _Parent.ModifiedResultWarningGiven = true;
                }
                return;
            }
            try
            {
                // Only the upper bound of ComponentNumber is checked here. Zero or a negative
                // number goes on to the lookup, and any exception it throws is caught below.
                if (ComponentNumber <= _NoOfResultComponents && getElementalValueStruct(ElementId, ComponentNumber) != null)
                {
                    getElementalValueStruct(ElementId, ComponentNumber).setValue(Value);
                }

                else
                {
                    DAAssemblyException.GenerateWarning(1, "Elemental value for ElementId = " + ElementId.ToString() + " Component = " + ComponentNumber.ToString() + " has not been set.");
                }


            }


            catch
            {
                DAAssemblyException.GenerateError("Elemental Value has not been set as the Value specified is not valid.", ElementId.ToString(), ComponentNumber.ToString(), Value.ToString());
            }

        }

        /// <summary>
        /// This method retrieves the elemental value of a single component of an element based on ComponentNumber. ComponentNumber can vary from 1 to 6. Values are in the order of X, Y and Z direction for a vector and XX, YY, ZZ, XY, YZ, ZX for a tensor result.
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element whose values are supposed to be retrieved.
        /// </param>
        /// <param name="ComponentNumber" >
        /// Which component value of the element is to be retrieved.
        /// </param>
        public double GetElementalValue(int ElementId, int ComponentNumber)
        {
            try
            {
                // The same upper-bound-only check as the setter applies. A missing element and an
                // out-of-range component both end in a warning.
                if (ComponentNumber <= _NoOfResultComponents && getElementalValueStruct(ElementId, ComponentNumber) != null)
                {
                    return getElementalValueStruct(ElementId, ComponentNumber).ValueDouble;
                }

                DAAssemblyException.GenerateWarning(1, "Elemental value for ElementId = " + ElementId.ToString() + " Component = " + ComponentNumber.ToString() + " can not be retrieved.");

                // A return of 0 cannot be told apart from a stored zero. Only the warning or error
                // marks the failure.
                return 0;//invalid componentnumber or element not found


            }//end try
            catch
            {
                DAAssemblyException.GenerateError("Elemental Value could not be retrieved for the specified ElementId and Component.", ElementId.ToString(), ComponentNumber.ToString());
                return 0;

            }
        }

        /// <summary>
        /// This method sets the elemental-nodal values for all components given an element and node. Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0. 
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element.
        /// </param>
        /// <param name="NodeId" >
        /// ID of the node of the element, whose values are supposed to be set. Values are set for all the components. 
        /// </param>
        /// <param name="Values" >
        /// An array of double values to be set the result's elemental nodal value of the componets. The values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0.
        /// </param>
        public void SetElementNodalValues(int ElementId, int NodeId, double[] Values)
        {
            if (_Parent.IsUpToDate)
            {
                if (!_Parent.ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + _Parent.TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _Parent.ModifiedResultWarningGiven = true;
                }
                return;
            }
            if (Values == null || Values.Length == 0)
            {
                DAAssemblyException.GenerateError("ElementNodal values have not been set as the Values array specified is not valid.", ElementId.ToString(),NodeId.ToString());
                return;
            }

            for (int i = 1; i <= Values.Length; i++)
            {
                // Element-nodal and nodal results keep all components in one struct per
                // element-node or node, and the component number is passed to setValue instead of
                // being part of the lookup.
                if (i <= _NoOfResultComponents && getElementNodalValueStruct(ElementId, NodeId) != null)
                {
                    // As in the elemental case, this loop has no try, so an exception from
                    // setValue propagates to the caller.
                    getElementNodalValueStruct(ElementId, NodeId).setValue(i, Values[i - 1]);
                }
                else
                {
                    DAAssemblyException.GenerateWarning(1, "ElementNodal value for ElementId = " + ElementId.ToString() + " NodeId = " + NodeId.ToString() + " Component = " + i.ToString() + " has not been set.");
                }

            }//end of iteration of the Values array
 
        }

        /// <summary>
        /// This method retrieves the elemental-nodal values.  Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0.
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element.
        /// </param>
        /// <param name="NodeId" >
        /// ID of the node of the element, whose values are supposed to be retrieved. Value is retrieved for all the components. 
        /// </param>
        /// <Returns>
        /// double[]: one value for each component of the result
        /// </Returns>
        public double[] GetElementNodalValues(int ElementId, int NodeId)
        {
            try
            {
                // The array has one slot per component. If the element-node struct is missing,
                // every slot stays 0.0 and a warning is raised for each component.
                double[] Values = new double[_NoOfResultComponents];

                for (int i = 1; i <= _NoOfResultComponents; i++)
                {//get each value
                    if (getElementNodalValueStruct(ElementId, NodeId) != null)
                    {
                        // getValue takes the 1-based component number. Any exception it throws
                        // makes the whole method return null.
                        Values[i - 1] = getElementNodalValueStruct(ElementId, NodeId).getValue(i).ValueDouble;
                    }
                    else
                    {
                        DAAssemblyException.GenerateWarning(1, "ElementNodal value for ElementId = " + ElementId.ToString() + " NodeId = " + NodeId.ToString() + " Component = " + i.ToString() + " can not be retrieved.");
                    }
                }

                return Values;
            }//end try
            catch
            {
                DAAssemblyException.GenerateError("ElementNodal Values could not be retrieved for the specified ElementId and NodeId.", ElementId.ToString(), NodeId.ToString());
                return null;

            }

        }

        /// <summary>
        /// This method sets the elemental-nodal values for a single component of an element based on ComponentNumber. Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. 
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element.
        /// </param>
        /// <param name="NodeId" >
        /// ID of the node of the element, whose value is supposed to be set.
        /// </param>
        /// <param name="ComponentNumber" >
        /// Which component is to set. in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result.
        /// </param>
        /// <param name="Value" >
        /// Value to be set for of the ComponentNumber
        /// </param>

        public void SetElementNodalValue(int ElementId, int NodeId, int ComponentNumber, double Value)
        {
            if (_Parent.IsUpToDate)
            {
                if (!_Parent.ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + _Parent.TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _Parent.ModifiedResultWarningGiven = true;
                }
                return;
            }
            try
            {
                // Only the upper bound of ComponentNumber is checked. Values below 1 reach
                // setValue, and any exception is caught and logged.
                if (ComponentNumber <= _NoOfResultComponents && getElementNodalValueStruct(ElementId, NodeId) != null)
                {
                    getElementNodalValueStruct(ElementId, NodeId).setValue(ComponentNumber, Value);
                }

                else
                {
                    DAAssemblyException.GenerateWarning(1, "ElementNodal value for ElementId = " + ElementId.ToString() + " NodeId = " + NodeId.ToString() + " Component = " + ComponentNumber.ToString() + " has not been set.");
                }


            }


            catch
            {
                DAAssemblyException.GenerateError("ElementNodal Value has not been set as the Value specified is not valid.", ElementId.ToString(), NodeId.ToString(),
                    ComponentNumber.ToString(), Value.ToString());
            }
        }

        /// <summary>
        /// This method retrieves the elemental-nodal values for a single component of an element based on ComponentNumber.
        /// ComponentNumber can vary from 1-6. Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result.
        /// </summary>
        /// <param name="ElementId" >
        /// ID of the element.
        /// </param>
        /// <param name="NodeId" >
        /// ID of the node of the element, whose value is supposed to be retrieved.
        /// </param>
        /// <param name="ComponentNumber" >
        /// Which component value of the node is to be retrieved.
        /// </param>
        public double GetElementNodalValue(int ElementId, int NodeId, int ComponentNumber)
        {
            try
            {
                // If the element-node pair is not found, or the component is above the result's
                // count, the method warns and returns 0.
                if (ComponentNumber <= _NoOfResultComponents && getElementNodalValueStruct(ElementId, NodeId) != null)
                {
                    return getElementNodalValueStruct(ElementId, NodeId).getValue(ComponentNumber).ValueDouble;
                }

                DAAssemblyException.GenerateWarning(1, "ElementNodal value for ElementId = " + ElementId.ToString() + " NodeId = " + NodeId.ToString() + " Component = " + ComponentNumber.ToString() + " can not be retrieved.");

                // A return of 0 here is ambiguous with a genuinely stored zero.
                return 0;//invalid componentnumber or element not found


            }//end try
            catch
            {
                DAAssemblyException.GenerateError("ElementNodal Value could not be retrieved for the specified ElementId, NodeId and Component.", ElementId.ToString(), NodeId.ToString(), ComponentNumber.ToString());
                return 0;

            }
        }

        /// <summary>
        /// This method sets the nodal values for all components of a node. Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0. 
        /// </summary>
        /// <param name="NodeId" >
        /// ID of the node whose values are supposed to be set. Values are set for all the components. 
        /// </param>
        /// <param name="Values" >
        /// An array of double values to be set the result's nodal value of the componets. The values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0.
        /// </param>
        public void SetNodalValues(int NodeId, double[] Values)
        {
            if (_Parent.IsUpToDate)
            {
                if (!_Parent.ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + _Parent.TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _Parent.ModifiedResultWarningGiven = true;
                }
                return;
            }
            if (Values == null || Values.Length == 0)
            {
                DAAssemblyException.GenerateError("Nodal values have not been set as the Values array specified is not valid.", NodeId.ToString());
                return;
            }

            for (int i = 1; i <= Values.Length; i++)
            {
                // One struct per node holds all of that node's components. A missing node produces
                // a warning for every entry in Values.
                if (i <= _NoOfResultComponents && getNodalValueStruct(NodeId) != null)
                {
                    getNodalValueStruct(NodeId).setValue(i, Values[i - 1]);
                }
                else
                {
                    DAAssemblyException.GenerateWarning(1, "Nodal values for NodeId = " + NodeId.ToString() + " Component = " + i.ToString() + " has not been set.");
                }

            }//end of iteration of the Values array



        }

        /// <summary>
        /// This method retrieves the nodal values.  Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. The array index starts from 0. 
        /// </summary>
        /// <param name="NodeId" >
        /// ID of the node whose values are supposed to be retrieved. Value is retrieved for all the components. 
        /// </param>
        ///<Returns>
        /// double[]: one value for each component of the result
        /// </Returns>
        public double[] GetNodalValues(int NodeId)
        {
            try
            {
                // The array length always equals _NoOfResultComponents, whatever the node holds.
                // Missing data leaves slots at 0.0.
                double[] Values = new double[_NoOfResultComponents];

                for (int i = 1; i <= _NoOfResultComponents; i++)
                {//get each value
                    if (getNodalValueStruct(NodeId) != null)
                    {
                        Values[i - 1] = getNodalValueStruct(NodeId).getValue(i).ValueDouble;
                    }
                    else
                    {
                        DAAssemblyException.GenerateWarning(1, "Nodal value for NodeId = " + NodeId.ToString() + " Component = " + i.ToString() + " can not be retrieved.");
                    }
                }

                return Values;

            }//end try
            catch
            {
                DAAssemblyException.GenerateError("Nodal Values could not be retrieved for the specified NodeId.", NodeId.ToString());
                // Any exception discards the partially filled array and yields null.
                return null;

            }
        }

        /// <summary>
        /// This method sets the a single component nodal value of a node based on ComponentNumber. Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result. 
        /// </summary>
        /// <param name="NodeId" >
        /// ID of the node whose value is supposed to be set.
        /// </param>
        /// <param name="ComponentNumber" >
        /// Which component is to set. in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result.
        /// </param>
        /// <param name="Value" >
        /// Value to be set for of the ComponentNumber
        /// </param>
        public void SetNodalValue(int NodeId, int ComponentNumber, double Value)
        {
            if (_Parent.IsUpToDate)
            {
                if (!_Parent.ModifiedResultWarningGiven)
                {
                    DAAssemblyException.GenerateWarning(1, "Can not modify '" + _Parent.TreeName + "' as it is a fully solved result. Clear the result first to modify it.");
                    _Parent.ModifiedResultWarningGiven = true;
                }
                return;
            }
            try
            {
                // Only the upper bound of ComponentNumber is checked. An exception from a lower
                // out-of-range number is caught and logged as an invalid value.
                if (ComponentNumber <= _NoOfResultComponents && getNodalValueStruct(NodeId) != null)
                {
                    getNodalValueStruct(NodeId).setValue(ComponentNumber, Value);
                }

                else
                {
                    DAAssemblyException.GenerateWarning(1, "Nodal value for NodeId = " + NodeId.ToString() + " Component = " + ComponentNumber.ToString() + " has not been set.");
                }

            }


            catch
            {
                DAAssemblyException.GenerateError("Nodal Value has not been set as the Value specified is not valid.", NodeId.ToString(), ComponentNumber.ToString(), Value.ToString());
            }
        }

        /// <summary>
        /// This method retrieves the nodal values for a single component of a node based on ComponentNumber. ComponentNumber can vary from 1-6. Values are in the order of X, Y and Z direction for a vector, XX, YY, ZZ, XY, YZ, ZX for a tensor result.
        /// </summary>
        /// <param name="NodeId" >
        /// ID of the node whose value is supposed to be retrieved.
        /// </param>
        /// <param name="ComponentNumber" >
        /// Which component value of the node is to be retrieved.
        /// </param>
        public double GetNodalValue(int NodeId, int ComponentNumber)
        {
            try
            {
                // On a missing node or a too-large component, the method warns and returns 0. Only
                // the log distinguishes this from a real zero.
                if (ComponentNumber <= _NoOfResultComponents && getNodalValueStruct(NodeId) != null)
                {
                    return getNodalValueStruct(NodeId).getValue(ComponentNumber).ValueDouble;
                }

                DAAssemblyException.GenerateWarning(1, "Nodal value for NodeId = " + NodeId.ToString() + " Component = " + ComponentNumber.ToString() + " can not be retrieved.");

                return 0;//invalid componentnumber or node not found


            }//end try
            catch
            {
                DAAssemblyException.GenerateError("Nodal Value could not be retrieved for the specified NodeId and Component.", NodeId.ToString(), ComponentNumber.ToString());
                return 0;

            }
        }


        /// <summary> 
        /// This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResultSet class.
        /// </summary>
        public void AddElementResultValue(ValueStructureClass newElementResultValue)
        {
            DAAssemblyException.GenerateDeprecateWarning("This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResultSet class.");
            // The next key is Count + 1, so keys stay 1-based and contiguous only while entries
            // are added through this path. The supplied argument is not used.
            AddElementResultValue(_ElementNodalResultsStructure.Count + 1);
        }

        /// <summary> 
        /// This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResultSet class. 
        /// </summary>
        public ValueStructureClass AddElementResultValue()
        {
            DAAssemblyException.GenerateDeprecateWarning("This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResultSet class.");
            // The key is one past the current count. For example, with 4 stored entries the new
            // entry is keyed 5.
            return AddElementResultValue(_ElementNodalResultsStructure.Count + 1);
        }

        /// <summary>
        /// This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained.  See the Help Documentation for the correct way of using the DAResultSet class.
        /// </summary>
        public ValueStructureClass[] ElementResultValues()
        {
            DAAssemblyException.GenerateDeprecateWarning("This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResultSet class.");

            if (_ElementNodalResultsStructure != null && _ElementNodalResultsStructure.Count > 0)
            {
                List<ValueStructureClass> results = new List<ValueStructureClass>();

                // Entries are visited in the dictionary's enumeration order. Each contributes the
                // first component of its result for the -1 key.
                foreach (KeyValuePair<int, ElementResultStructureClass> pair in _ElementNodalResultsStructure)
                {
                    results.Add(pair.Value.GetResult(-1).GetResult(1));
                }

                // The empty case and the no-dictionary case give the same warning, and both return
                // null.
                if (results.Count > 0)
                    return results.ToArray();
                else
                    DAAssemblyException.GenerateWarning(2, "No Elemental Result Values for this DAResult were found.");
            }
            else
                DAAssemblyException.GenerateWarning(2, "No Elemental Result Values for this DAResult were found.");

            return null;
        }

        /// <summary>
        /// This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResultSet class. 
        /// </summary>
        public ValueStructureClass ElementResultValue(int index)
        {
            DAAssemblyException.GenerateDeprecateWarning("This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. See the Help Documentation for the correct way of using the DAResultSet class.");

            // index is 0-based, while the dictionary keys are 1-based, so index maps to key index
            // + 1.
            if (index < 0)
                return null;

            if (!_ElementNodalResultsStructure.ContainsKey(index + 1))
            {
                ValueStructureClass result = null;
                // Entries are appended until key index + 1 exists. For example, with 2 entries and
                // index 4, keys 3, 4 and 5 are added, and the entry for key 5 is returned. The
                // loop stops early if an add yields null.
                while (!_ElementNodalResultsStructure.ContainsKey(index + 1))
                {
                    result = AddElementResultValue();
                    if (null == result)
                        break;
                }
                return result;
            }
            // Element ids are assumed to match the same 1-based key. If the mesh has no such
            // element, the -1 slot is read instead of a node's slot.
            DAElementClass element = _MeshData.ElementById(index + 1);
            if (null == element)
                return _ElementNodalResultsStructure[index + 1].GetResult(-1).getValue(1);

            int[] nodeIds = element.NodeIds();

            // For an element that exists, the first component at the element's first listed node
            // is returned.
            return _ElementNodalResultsStructure[index + 1].GetResult(nodeIds[0]).getValue(1);
        }

        /// <summary> 
        /// Sets the prescribed step value for this DAResultSet.
        /// </summary>
        /// <param name="newdouble">
        /// Load step value of the result being calculated or used. For Transient this is Time. For Static problems, this is Load Factor. For Modal problems, this is Frequency. This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. Step Values are currently not used within this release.
        /// </param>
        public void setStepValue(double newdouble)
        {
            DAAssemblyException.GenerateDeprecateWarning("This is a permanently deprecated method from the Design Assessment API, and therefore is not maintained. Step Values are currently not used within this release.");
            newdouble = 0.0f;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Holds the results of one result set, keyed by element ID and node ID in sorted maps, so
    /// saving writes records in ascending ID order.
    /// </summary>
    public class DAResultSetClass_Base
    {
        /// <summary>
        /// Associated DAResult
        /// </summary>
        protected DAResultClass _Parent;
        /// <summary>
        /// Parent mesh data class
        /// </summary>
        protected GeometryMeshDataClass _MeshData;
        /// <summary>
        /// The global result of the result set
        /// </summary>
        protected ValueStructureClass _GlobalResultValue;
        /// <summary>
        /// The substep value of the global result.
        /// </summary>
        protected double _SubstepValue;
        /// <summary>
        /// The number of result components needing to be held in each 
        /// nodal and element value class.
        /// </summary>
        protected int _NoOfResultComponents;
        /// <summary>
        /// The DARESULT result display type of the results.
        /// </summary>
        protected DisplayType _DisplayType;

        /// <summary>
        /// The Element Nodal results structure
        /// </summary>
        protected SortedDictionary<int, ElementResultStructureClass> _ElementNodalResultsStructure;
        /// <summary>
        /// The Node results structure. Only used in the case of Nodal DisplayType results.
        /// </summary>
        protected SortedDictionary<int, NodalValueClass> _NodeResultsStructure;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent"></param>
        public DAResultSetClass_Base(DAResultClass Parent, GeometryMeshDataClass MeshData, int ResultDisplayStyle, string DisplayTypeString)
        {
            _Parent = Parent;
            _MeshData = MeshData;
            _GlobalResultValue = new ValueStructureClass();
            _GlobalResultValue.setValue(0);
            _SubstepValue = 0.0;

            _ElementNodalResultsStructure = new SortedDictionary<int, ElementResultStructureClass>();
            _ElementNodalResultsStructure.Clear();
            _NodeResultsStructure = new SortedDictionary<int, NodalValueClass>();
            _NodeResultsStructure.Clear();

            // Component count by display style: scalar 1, vector 3, tensor and principal 6. Any
            // other style leaves the count at 0, so value classes get no slots.
            switch (ResultDisplayStyle)
            {
                case (int)DisplayStyle.WBDisplayStyleScalar:
                    _NoOfResultComponents = 1;
                    break;
                case (int)DisplayStyle.WBDisplayStyleVectors:
                    _NoOfResultComponents = 3;
                    break;
                case (int)DisplayStyle.WBDisplayStyleTensors:
                    _NoOfResultComponents = 6;
                    break;
                case (int)DisplayStyle.WBDisplayStyleTensorPrincipals:
                    _NoOfResultComponents = 6;
                    break;
                default:
                    break;
            }

            // Unknown type strings stay Error, so every add method below refuses them; "ElemCont"
            // is stored as Elemental.
            _DisplayType = DisplayType.Error;
            switch(DisplayTypeString)
            {
                case "ElementNodal":
                    _DisplayType = DisplayType.ElementNodal;
                    break;
                case "Elemental":
                    _DisplayType = DisplayType.Elemental;
                    break;
                case "ElemCont":
                    _DisplayType = DisplayType.Elemental;
                    break;
                case "Nodal":
                    _DisplayType = DisplayType.Nodal;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// sets global result value from value class
        /// </summary>
        /// <param name="newValueStructure"></param>
        public void setGlobalResultValue(ValueStructureClass newValueStructure)
        {
            _GlobalResultValue = newValueStructure;
        }


        /// <summary>
        /// sets global result value from int
        /// </summary>
        /// <param name="newInt"></param>
        public void setGlobalResultValue(int newInt)
        {
            _GlobalResultValue = new ValueStructureClass();
            _GlobalResultValue.setValue(newInt);
        }

        /// <summary>
        /// sets global result value from double
        /// </summary>
        /// <param name="newDouble"></param>
        public void setGlobalResultValue(double newDouble)
        {
            _GlobalResultValue = new ValueStructureClass();
            _GlobalResultValue.setValue(newDouble);
        }

        /// <summary>
        /// get global result value class
        /// </summary>
        /// <returns></returns>
        public ValueStructureClass GlobalResultValue()
        {
            return _GlobalResultValue;
        }

        /// <summary>
        /// low level interface to the element nodal value classes
        /// takes an element ID and returns a newly
        /// built set of element value classes
        /// </summary>
        /// <param name="ElementId"></param>
        protected ElementResultStructureClass AddElementNodalResultValue(int ElementId, bool DoCheck)
        {
            // With DoCheck false the type check is skipped and an element-nodal structure is added
            // regardless of display type.
            if (_DisplayType != DisplayType.ElementNodal)
                if (DoCheck)
                {
                    string msg = "Can not add element-nodal results to non-element-nodal result. This DAResult is of '" + _DisplayType + "' type.";
                    DAAssemblyException.GenerateWarning((int)DAAssemblyException.ErrorCodes.UnsupportedFeature, msg, ElementId.ToString());
                    return null;
                }

            ElementResultStructureClass newElementResultStructure = new ElementResultStructureClass(_MeshData, ElementId, _NoOfResultComponents);
            // Dictionary.Add throws on a duplicate element ID; callers check ContainsKey first.
            _ElementNodalResultsStructure.Add(ElementId, newElementResultStructure);
            return newElementResultStructure;
        }

        protected NodalValueClass AddNodeResultStructure(int NodeId)
        {
            if (_DisplayType != DisplayType.Nodal)
            {
                string msg = "Can not add nodal results to non-nodal result. This DAResult is of '" + _DisplayType + "' type.";
                DAAssemblyException.GenerateWarning((int)DAAssemblyException.ErrorCodes.UnsupportedFeature, msg, NodeId.ToString());
                return null;
            }
            NodalValueClass newNodalValueStructure = new NodalValueClass(_NoOfResultComponents);
            _NodeResultsStructure.Add(NodeId, newNodalValueStructure);
            return newNodalValueStructure;
        }

        /// <summary>
        /// Low level interface to add an element result structure
        /// takes an element ID and 
        /// returns the value class that we just added for this elemental so that we can copy
        /// values into it
        /// </summary>
        /// <param name="ElementId"></param>
        /// <returns></returns>
        protected ValueStructureClass AddElementResultValue(int ElementId)
        {
            if (_DisplayType != DisplayType.Elemental)
            {
                string msg = "Can not add elemental results to non-elemental result. This DAResult is of '" + _DisplayType + "' type.";
                DAAssemblyException.GenerateWarning((int)DAAssemblyException.ErrorCodes.UnsupportedFeature, msg, ElementId.ToString());
                return null;
            }

            // The returned object is the same instance stored as component 1, so writes by the
            // caller land in the stored result.
            ValueStructureClass ValueStruct = new ValueStructureClass();

            ElementResultStructureClass newElementResultStructure = new ElementResultStructureClass(_MeshData, ElementId, _NoOfResultComponents);
            _ElementNodalResultsStructure.Add(ElementId, newElementResultStructure);

            NodalValueClass nodalValue = new NodalValueClass(_NoOfResultComponents);
            nodalValue.setValue(1, ValueStruct);
            
            DAElementClass elem = _MeshData.ElementById(ElementId);
            // Elements missing from the mesh are keyed by node -1; getElementalValueStruct uses
            // the same rule, so both must stay in step.
            if (elem == null)
            {
                newElementResultStructure.SetElementResult(-1, nodalValue);
            }
            else
            {
                int[] nodes = elem.NodeIds();
                // Elemental values are stored under the element's first node ID only.
                newElementResultStructure.SetElementResult(nodes[0], nodalValue);
            }

            return ValueStruct;

        }

        /// <summary>
        /// Returns this node's value structure, adding it if it
        /// has not been gathered yet - no real point in gathering it more than once.
        /// </summary>
        /// <param name="NodeId"></param>
        /// <returns></returns>
        public NodalValueClass getNodalValueStruct(int NodeId)
        {
            // Returns null for a missing node when the display type is not Nodal, because the add
            // method refuses it.
            if (!_NodeResultsStructure.ContainsKey(NodeId))
            {
                return this.AddNodeResultStructure(NodeId);
            }
            return _NodeResultsStructure[NodeId];
        }

        /// <summary>
        /// Returns this element's value structure, adding it if it
        /// has not been gathered yet - no real point in gathering it more than once.
        /// </summary>
        /// <param name="ElementId">Id of the element whose value we are trying to retrieve</param>
        /// <returns></returns>
        public ValueStructureClass getElementalValueStruct(int ElementId, int ComponentNumber)
        {
            // A new element's structure is added first; the requested component is then looked up
            // like any other.
            if (!_ElementNodalResultsStructure.ContainsKey(ElementId) && this.AddElementResultValue(ElementId) == null)
                return null;
            else
            {
                DAElementClass elem = _MeshData.ElementById(ElementId);
                if (elem == null)
                {
                    return _ElementNodalResultsStructure[ElementId].GetResult(-1).getValue(ComponentNumber);
                }
                int[] nodes = elem.NodeIds();
                return _ElementNodalResultsStructure[ElementId].GetResult(nodes[0]).getValue(ComponentNumber);
            }
        }


        public NodalValueClass getElementNodalValueStruct(int ElementId, int NodeId)
        {
            if (!_ElementNodalResultsStructure.ContainsKey(ElementId))
            {
                ElementResultStructureClass erStructure = this.AddElementNodalResultValue(ElementId, true);
                if (erStructure != null)
                {
                    return erStructure.GetResult(NodeId);
                }
                return null;
            }
            else
            {
                return _ElementNodalResultsStructure[ElementId].GetResult(NodeId);
            }
        }

        internal void ClearDAResultSet()
        {
            // A warning is issued only when both maps were already empty.
            bool resultsFound = false;
            if (_ElementNodalResultsStructure != null && _ElementNodalResultsStructure.Count > 0)
            {
                foreach (ElementResultStructureClass eStruct in _ElementNodalResultsStructure.Values)
                { eStruct.ClearResults(); }
                _ElementNodalResultsStructure.Clear();
                resultsFound = true;
            }

            if (_NodeResultsStructure != null && _NodeResultsStructure.Count > 0)
            {
                foreach (NodalValueClass nStruct in _NodeResultsStructure.Values)
                { nStruct.ClearResults(); }
                _NodeResultsStructure.Clear();
                resultsFound = true;
            }

            if (!resultsFound)
                DAAssemblyException.GenerateWarning((int)DAAssemblyException.ErrorCodes.InsufficientData, "No results were found in this DAResultSet.");
        }

        public bool Equals(DAResultSetClass obj)
        {

            if (this == null || obj == null)
            {
                return false;
            }
            // Scalar fields must match before the maps are compared; a key missing from obj makes
            // the two unequal.
            if (!this._SubstepValue.Equals(obj._SubstepValue) ||
                !this._GlobalResultValue.Equals(obj._GlobalResultValue) ||
                !this._NoOfResultComponents.Equals(obj._NoOfResultComponents) ||
                !this._DisplayType.Equals(obj._DisplayType))
            {
                return false;
            }
            if (_ElementNodalResultsStructure != null && obj._ElementNodalResultsStructure != null)
            {
                if (_ElementNodalResultsStructure.Count == obj._ElementNodalResultsStructure.Count)
                {
                    foreach (KeyValuePair<int, ElementResultStructureClass> i in _ElementNodalResultsStructure)
                    {
                        int key = i.Key;
                        if (!obj._ElementNodalResultsStructure.ContainsKey(key) || !_ElementNodalResultsStructure[key].Equals(obj._ElementNodalResultsStructure[key]))
                        {
                            return false;
                        }

                    }
                }
                else
                {
                    return false;
                }
            }

            if (_NodeResultsStructure != null && obj._NodeResultsStructure != null)
            {
                if (_NodeResultsStructure.Count == obj._NodeResultsStructure.Count)
                {
                    foreach (KeyValuePair<int, NodalValueClass> i in _NodeResultsStructure)
                    {
                        int key = i.Key;
                        if (!obj._NodeResultsStructure.ContainsKey(key) || !_NodeResultsStructure[key].Equals(obj._NodeResultsStructure[key]))
                        {
                            return false;
                        }

                    }
                }
                else
                {
                    return false;
                }

            }

            return true;
        }

        public int Save(System.IO.BinaryWriter Writer)
        {
            int err = 1;

            // Layout: substep double, global double, string length int, then the string in
            // BinaryWriter format (with its own length prefix); Resume reads in the same order.
            Writer.Write(_SubstepValue);
            Writer.Write(GlobalResultValue().ValueDouble);
            Writer.Write(GlobalResultValue().ValueString.Length);
            Writer.Write(GlobalResultValue().ValueString);

            // now save the element nodal result structures
            Writer.Write(_ElementNodalResultsStructure.Count);
            if (_ElementNodalResultsStructure.Count > 0)
            {
                foreach (KeyValuePair<int, ElementResultStructureClass> i in _ElementNodalResultsStructure)
                {
                    // Stops at the first record whose Save returns anything other than 1, leaving
                    // the stream partly written.
                    err = i.Value.Save(Writer, i.Key);
                    if (err != 1)
                    {
                        return err;
                    }
                }

            }

            // now save the node result structures
            Writer.Write(_NodeResultsStructure.Count);
            if (_NodeResultsStructure.Count > 0)
            {
                foreach (KeyValuePair<int, NodalValueClass> i in _NodeResultsStructure)
                {
                    err = i.Value.Save(Writer, i.Key);
                    if (err != 1)
                    {
                        return err;
                    }
                }

            }

            return err;
        }

        /// <summary>
        /// Must run on an instance built with the same display style as the saved one, since
        /// component count is not stored; maps are appended to and duplicate IDs throw.
        /// </summary>
        public int Resume(System.IO.BinaryReader Reader)
        {

            int err = 1;
            int tempInt = 0;
            double tempDouble = 0;
            // get value
            tempDouble = Reader.ReadDouble();
            _SubstepValue = tempDouble;

            tempDouble = Reader.ReadDouble();
            _GlobalResultValue.setValue(tempDouble);
            // get type
            tempInt = Reader.ReadInt32();
            // get value
            string val = Reader.ReadString();
            // Applies the string after the double; the value held afterwards depends on
            // ValueStructureClass.
            _GlobalResultValue.setValue(val);

            // now get the element nodal result structures
            tempInt = Reader.ReadInt32();
            int nElemResultStructs = tempInt;
            if (nElemResultStructs > 0)
            {
                for (int i = 0; i < nElemResultStructs; ++i)
                {
                    // create our element result structure
                    ElementResultStructureClass temp = new ElementResultStructureClass();
                    // get element ID
                    tempInt = 0;
                    tempInt = Reader.ReadInt32();
                    int elementId = tempInt;
                    // read element nodal result structure value 
                    if (temp != null)
                    {
                        err = temp.Resume(Reader, _NoOfResultComponents);
                        // put this thing in our map
                        _ElementNodalResultsStructure.Add(elementId, temp);
                    }
                    else
                    {
                        err = 0;
                    }
                    if (err != 1)
                    {
                        return err;
                    }
                }

            }

            // now get the node result structures
            tempInt = Reader.ReadInt32();
            // Each node record is its ID followed by _NoOfResultComponents doubles, matching
            // NodalValueClass_Base.Save.
            int nNodeResultStructs = tempInt;
            if (nNodeResultStructs > 0)
            {
                for (int i = 0; i < nNodeResultStructs; ++i)
                {
                    // create our node result structure
                    NodalValueClass temp = new NodalValueClass();
                    // get node ID
                    tempInt = 0;
                    tempInt = Reader.ReadInt32();
                    int nodeId = tempInt;
                    // read node result structure value 
                    if (temp != null)
                    {
                        err = temp.Resume(Reader, _NoOfResultComponents);
                        // put this thing in our map
                        _NodeResultsStructure.Add(nodeId, temp);
                    }
                    else
                    {
                        err = 0;
                    }
                    if (err != 1)
                    {
                        return err;
                    }

                }

            }
            return err;

        }

    }
}

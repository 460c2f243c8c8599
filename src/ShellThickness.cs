using System;
using System.Collections.Generic;
using Ansys.Common.Interop;
using Ansys.Common.Interop.CAERepObjects;


namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Time dependent structure used to house Shell Thickness Values.  This is instantiated by the main body of the DesignAssessment System Coupling assembly.
    /// </summary>
    public class ShellThickness : System.MarshalByRefObject
    {
        /// <summary>
        /// Shell Thickness type:  Simple (single Thickness value), Nodal (linearly interpolated values across an element), or Functional (read from CAE based on location)
        /// </summary>
        public enum ShellType
        {
            simple, nodal, functional, ExternalDataNodal
        }
        double _Thickness;
        List<int> _scopedElementIds;
        int[] _GeometryMeshDataID;
        ShellType _ShellType;
        uint _ShellThicknessDA_id;

        ICAEObject _CAEobj;
        CAEDatabase _DB;
        ICAEFactory _factory;
        ICAEObject _rawTable = null;
        ICAEObject _rawFunction = null;
        ICAETable _pTable;
        ICAEFunction _pFunction;
        int _nodeIndex = -1;
        ICAEPropertyValue _IndependentValues;
        double _MinVal;
        double _MaxVal;
        ICAEObject _coordSys;
        string _funcStr;
        Helper _Parent;
        Dictionary<int, double> _DictionaryThicknessValues;
        /// <summary>
        /// Main constructor.  <br></br>
        /// When setting, do not use this to read the corresponding CAE object out of the CAE Database. 
        /// A list of scoped element ids must be supplied as this object does not know its bounds.
        /// </summary>
        /// <param name="ShellThicknessDA_id">Corresponds to the TDNodeID of this object when written out to the solver deck.</param>
        public ShellThickness(Helper parent, uint ShellThicknessDA_id)
        {
            _ShellThicknessDA_id = ShellThicknessDA_id;   //this id corresponds to the TDNodeID - but is not known to this object when it is first instantiated.  Rather can be set after the ShellThickness scoping has been determined.
            this._Thickness = 0.0;
            this._Parent = parent;
            this._scopedElementIds = new List<int>();
            this._MinVal = 0.0;
            this._MaxVal = 0.0;
            this._nodeIndex = -1;
            _DictionaryThicknessValues = new Dictionary<int, double>();
        }
        /// <summary>
        /// Fill this with a simple Thickness value.
        /// </summary>
        /// <param name="thick">Value of the Shell Thickness.</param>
        public void setThickness(double thick)
        {
            this._Thickness = thick;
            this._ShellType = ShellType.simple;
        }
        /// <summary>
        /// Fill this with a nodal Thickness value.
        /// </summary>
        /// <param name="thick">Value of the Shell Thickness.</param>
        public void setNodalThickness(double thick)
        {
            this._Thickness = thick;
            this._ShellType = ShellType.nodal;
        }
        /// <summary>
        /// Fill this with a nodal Thickness value pulled from External Data Line use by a Design Selection
        /// </summary>
        /// <param name="thick">Value of the Shell Thickness.</param>
        public void setNodalThicknessByED(double thick)
        {
            this._Thickness = thick;
            this._ShellType = ShellType.ExternalDataNodal;
        }
        /// <summary>
        /// Assign a thickness function to this thickness.
        /// </summary>
        /// <param name="thick">Value that is used if the function fails.</param>
        /// <param name="func">The function - with the names 'x', 'y', and 'z' as the independent variable.</param>
        public void setNodalFunction(double thick, string func)
        {
            this._Thickness = thick;
            this._ShellType = ShellType.functional;
            this._funcStr = func;
        }
        /// <summary>
        /// Location in the CAE Database.
        /// </summary>
        /// <param name="DB">CAE Database in use on this object creation.</param>
        /// <param name="obj">The underlying CAE Object for this Shell Thickness.</param>
        /// <param name="LocalCoordSys">The local coordinate system</param>
        void setDB(ref CAEDatabase DB, ICAEObject obj, ref ICAEObject LocalCoordSys)
        {
            this._DB = DB;
            this._factory = _DB.getFactory();
            this._CAEobj = obj;
            this._coordSys = LocalCoordSys;

        }
        public void addCAEForExternalData(ref CAEDatabase DB, ICAEObject obj, ref ICAEObject LocalCoordSys)
        {
            setDB(ref DB, obj, ref LocalCoordSys);
            ICAEExternalThicknessRep rep = (ICAEExternalThicknessRep)_CAEobj;
            rep.fillFromLoadVariation(_Parent.getParent().UnitsInt);
            ICAEPropertyValueMap vMap = _CAEobj.getProperty("ThicknessValue").ValueByMap;
            uint count = vMap.Count;
            // The value map is indexed from 1 to Count inclusive, so the loop starts at 1 and runs
            // up to and including count.
            for (uint i = 1; i <= count; i++)
            {
                string strKey = "";
                object objValue = new object();
                vMap.getItem(i, ref strKey, ref objValue);
                // Each map entry is a node id key as text with a boxed double thickness. A
                // non-numeric key makes int.Parse throw, and a repeated id makes Add throw.
                double thicknessValue = (double)objValue;
                int id = int.Parse(strKey);
                _DictionaryThicknessValues.Add(id, thicknessValue);
            }
        }
        /// <summary>
        /// Location in the CAE Database.  Reads the function or the table (between the independent variable and 'Thickness') that defines this Shell Thickness.
        /// </summary>
        /// <param name="DB">CAE Database in use on this object creation.</param>
        /// <param name="obj">The underlying CAE Object for this Shell Thickness.</param>
        /// <param name="LocalCoordSys">The local coordinate system</param>
        public void addCAE(ref CAEDatabase DB, ICAEObject obj, ref ICAEObject LocalCoordSys)
        {
            setDB(ref DB, obj, ref LocalCoordSys);
            // Functional thicknesses read a Function child, and external data was already loaded
            // per node, so only the remaining types read a Table child.
            if (_ShellType == ShellType.functional)
            {
                _rawFunction = _CAEobj.getChildByType("Function");
                if (_rawFunction != null)
                {
                    _pFunction = (ICAEFunction)_rawFunction;
                    _IndependentValues = _pFunction.Independents;
                    ICAEVector indepNames = _IndependentValues.ValueByVector;
                    if (indepNames.Count > 1)
                    {
                        _Parent.WriteToLogInternal("Error retrieving Functional Shell Thickness.  Reverting to underlying Thickness");
                        _ShellType = ShellType.simple;
                    }
                    // The independent vector is 1-based, so entry 1 is the first independent
                    // variable name.
                    string indepName = indepNames[1].ToString();
                    _MinVal = (double)_pFunction.LowerLimit.Value;
                    _MaxVal = (double)_pFunction.UpperLimit.Value;
                    // _nodeIndex selects the coordinate component (0 = x, 1 = y, 2 = z) fed to the
                    // function or table. Any other name leaves it at -1.
                    if (indepName == "x")
                        _nodeIndex = 0;
                    else if (indepName == "y")
                        _nodeIndex = 1;
                    else if (indepName == "z")
                        _nodeIndex = 2;
                }
            }
            else if (_ShellType != ShellType.ExternalDataNodal)
            {
                _rawTable = _CAEobj.getChildByType("Table");
                if (_rawTable != null)
                {
                    _pTable = (ICAETable)_rawTable;
                    string indepName = _pTable.getIndependentVariable();
                    if (indepName == "x")
                        _nodeIndex = 0;
                    else if (indepName == "y")
                        _nodeIndex = 1;
                    else if (indepName == "z")
                        _nodeIndex = 2;
                    _IndependentValues = _pTable.getIndependentValues();
                    ICAEVector indepVector = _IndependentValues.ValueByVector;
                    // The range comes from the first and last independent values, at indices 1 and
                    // Count. For values 0, 5 and 10, this gives min 0 and max 10.
                    if (indepVector.Count > 0)
                    {
                        _MinVal = (double)indepVector[1];
                        _MaxVal = (double)indepVector[indepVector.Count];
                    }
                }
            }
        }
        /// <summary>
        /// Main function to assign the appropriate interpolated Shell Thickness value by a specified node.
        /// </summary>
        /// <param name="ConnectedNodes">The Node Ids that are attached to an element.  These must be valid Node ids.</param>
        /// <returns>A Thickness value that can be assigned to each ShellElement.</returns>
        public double OverRidingThickness(GeometryMeshDataClass _ParentMesh, int[] ConnectedNodes)
        {
            // A simple thickness is one constant, so no per-node evaluation is needed.
            if (this._ShellType == ShellType.simple)
                return this._Thickness;

            // An id of 0 also returns the underlying thickness without evaluating any nodes.
            if (this._ShellThicknessDA_id == 0)
                return this._Thickness;

            // The element thickness is the mean of its node thicknesses. Nodes at 2.0, 3.0, 4.0
            // and 3.0 give 12.0 / 4 = 3.0.
            double avgThick = 0.0;
            for (int i = 0; i < ConnectedNodes.Length; i++)
                avgThick += getVariableNodeThicknes(_ParentMesh, ConnectedNodes[i]);
            // A zero sum returns 0.0 before dividing. This also covers an empty node array, which
            // would otherwise give 0/0.
            if (avgThick == 0.0){
                return avgThick;
            }
            avgThick = avgThick / ConnectedNodes.Length;
            return avgThick;
        }
        public double OverRidingThicknessByNode(GeometryMeshDataClass _ParentMesh, int NodeId)
        {
            if (this._ShellType == ShellType.simple)
                return this._Thickness;
            return getVariableNodeThicknes(_ParentMesh, NodeId);
        }
        /// <summary>
        /// Obtains a single Shell Thickness for a function, table (piecewise linear), or External Data Nodal Thickness at a specified node.  
        /// If the Shell Thickness is a function, this will evaluate.
        /// If it is nodal or functional, obtains the value by first forming the coordinate system at the node.
        /// If it is a piecewise linear table, linearly interpolates the thickness based on the potential independent variable (x, y, z)
        /// </summary>
        /// <param name="NodeId">A valid node that is part of the Geometry Mesh.</param>
        /// <returns>A thickness value if a variable thickness type.  Will return the underlying thickness value otherwise.</returns>
        double getVariableNodeThicknes(GeometryMeshDataClass _ParentMesh, int NodeId)
        {
            double indepVal;
            // External data is looked up by node id with no coordinate work. A node missing from
            // the dictionary, or holding no positive value, takes the underlying thickness.
            if (this._ShellType == ShellType.ExternalDataNodal)
            {
                indepVal = 0;
                if (_DictionaryThicknessValues.ContainsKey(NodeId))
                {
                    indepVal = _DictionaryThicknessValues[NodeId];
                }
                //Check
                if (indepVal <= 0)
                {
                    _Parent.WriteToLogInternal("Error retrieving External Data Shell Thickness.  Reverting to underlying Thickness");
                    indepVal = _Thickness;
                }
                return indepVal;
            }
            //End of External Data Check Again
            indepVal = 0.0;
            ICAECoordinateSystemRep mcoordSys = (ICAECoordinateSystemRep)_coordSys;
            // In a global system, the node coordinate itself is the independent value.
            if (mcoordSys.IsGlobal)
            {
                indepVal = _ParentMesh.NodeById(NodeId).coords()[_nodeIndex];
            }
            else
            {
                //need to perform transforms
                double nid = _DB.NextId;    //obtain a temporary Id.
                // A temporary remote point is built with the next database id only to carry the
                // node location into the local transform.
                ICAEIdentity ident = _factory.createCAEIdentity("RemotePointRep", "RemotePointRep", (uint)nid);   //create a temporary Definition
                ICAEObject cobj = (ICAEObject)_factory.createCAEObject(ident);    //Instantiate the definition
                ICAERemotePointRep pointobj = (ICAERemotePointRep)cobj;
                //Transform

                double x = _ParentMesh.NodeById(NodeId).coords()[0];
                double y = _ParentMesh.NodeById(NodeId).coords()[1];
                double z = _ParentMesh.NodeById(NodeId).coords()[2];
                pointobj.set_LocationX(_IndependentValues.Units, x);
                pointobj.set_LocationY(_IndependentValues.Units, y);
                pointobj.set_LocationZ(_IndependentValues.Units, z);
                ICAEPoint3D locationglobal = pointobj.getLocation();
                locationglobal.setComponent(_eANS_Directions.eANS_X, x);
                locationglobal.setComponent(_eANS_Directions.eANS_Y, y);
                locationglobal.setComponent(_eANS_Directions.eANS_Z, z);
                ICAEPoint3D locationlocal = mcoordSys.worldToLocalByPoint3D(locationglobal);
                // The direction enum is cast from _nodeIndex, so 0, 1 and 2 map to the X, Y and Z
                // components of the local point.
                indepVal = locationlocal.getComponent((_eANS_Directions)_nodeIndex);
                string mCStype = mcoordSys.Type;
                // In a cylindrical system component 1 is the angle, and negative angles are
                // shifted into 0 to 360. For example, -30 becomes 330.
                if (_nodeIndex == 1 && mCStype == "Cylindrical" && indepVal < 0.0)
                    indepVal = indepVal + 360.0;
            }

            if (_ShellType == ShellType.functional)
            {
                ICAEPropertyValue exprUnit = _pFunction.ExpressionUnit;
                ICAEPropertyValue inputindep = _factory.createCAEPropertyValueByDouble(indepVal, "Length", exprUnit.Value.ToString());
                ICAEPropertyValue funcPropVal = _pFunction.evaluateExpression(null, inputindep, null);
                double returnval = (double)funcPropVal.Value;
                return returnval;
            }
            else if (_rawTable != null)
            {
                // The value is clamped into the table's range before interpolation. With a table
                // range of 0 to 10, an input of 12 is evaluated at 10.
                if (indepVal < _MinVal)
                    indepVal = _MinVal;
                if (indepVal > _MaxVal)
                    indepVal = _MaxVal;
                ICAEPropertyValue inputindep = _factory.createCAEPropertyValueByDouble(indepVal, "Length", _IndependentValues.Units);
                ICAEPropertyValue funcPropVal = _pTable.interpolate(inputindep);
                double returnval = (double)funcPropVal.Value;
                return returnval;
            }
            else
                return _Thickness;  //else return the underlying thickness value.
        }
        /// <summary>
        /// Returns an array of scoped elements that are scoped to this Shell Thickness.
        /// </summary>
        /// <returns>Array of integers that correspond to the scoped elements currently saved for this.</returns>
        public int[] getScopedElements()
        {
            // A copy is returned, so changes to the array do not affect the stored scoping.
            return this._scopedElementIds.ToArray();
        }
        /// <summary>
        /// Set the list of scoped elements to this value.
        /// </summary>
        /// <param name="Elements">an array of ints that should represent the element Ids scoped to this Shell Thickness.</param>
        public void setScopedElements(int[] Elements)
        {
            // The list is replaced, not appended to, so repeated calls do not build up ids.
            this._scopedElementIds.Clear();
            foreach (int Id in Elements)
                this._scopedElementIds.Add(Id);
        }
        public void setGeometryMeshDataID(string[] vals)
        {
            // An empty array leaves any earlier ids unchanged. A non-numeric entry makes
            // Convert.ToInt32 throw.
            if (vals.Length > 0)
            {
                _GeometryMeshDataID = new int[vals.Length];
                for (int i = 0; i < vals.Length;i++){
                    {
                    _GeometryMeshDataID[i] = Convert.ToInt32(vals[i]);
                }
            }
        }
        }
        public int[] getSelectedElementTopologyIDs()
        {
            // This is null until setGeometryMeshDataID is given a non-empty array.
            return _GeometryMeshDataID;
        }
        public uint ShellThicknessDA_id()
        {
            return _ShellThicknessDA_id;
        }
    }
}

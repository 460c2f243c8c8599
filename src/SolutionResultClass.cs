using System;
using System.Collections.Generic;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Script-facing wrapper over the result base class; most setters forward to base methods
    /// rather than assigning fields, so any side effects of a change live there.
    /// </summary>
    public class SolutionResultClass : SolutionResultClass_Base
    {

        public SolutionResultClass(SolutionClass Parent, Ansys.Common.Interop.WBPostServer.IWBPostController WBPost, int SolutionResultsKey, string _ResultFilePath)
            : base(Parent, WBPost, SolutionResultsKey, _ResultFilePath)
        {

        }

        /// <summary>
        /// Set the Name of the Result
        /// </summary>
        public string Name
        {
            set { _Name = value; }
            get { return _Name; }
        }

        /// <summary>
        /// Get Unique SolutionResults ID
        /// </summary>
        public int Id
        {
            get { return _SolutionResultsKey; }
        }

        /// <summary>
        /// Set the Expression for the Result
        /// </summary>
        public string Expression
        {
            set
            {
                // Routed through SetExpression instead of assigning the field, so the getter
                // returns whatever that method stores.
                SetExpression(value);
            }
            get { return _Expression; }
        }

        /// <summary>
        /// Set the Coordinate System for the Result
        /// </summary>
        public string CoordinateSystem
        {
            set
            {
                SetCoordinateSystem(value);
            }
            get { return _CSName; }
        }

        /// <summary>
        /// Set the Integration Options for the Result
        /// </summary>
        public string IntegrationMethod
        {
            set
            {
                SetIntegrationOptions(value);
            }
            get { return _IntegratedOptionsString; }
        }

        /// <summary>
        /// Set the Result Set for the Result
        /// </summary>
        public int ResultSet
        {
            set
            {
                SetResultSet(value);
            }
            get { return _ResultSet; }
        }

        /// <summary>
        /// Set the Time or Frequency for the Result
        /// </summary>
        public double ResultTimeFrequency
        {
            set
            {
                SetResultTimeFrequency(value);
            }
            get { return _TimeFreq; }
        }

        public string DisplayType
        {
            // Computed on every read by the base class rather than cached here.
            get { return getDisplayType(); }
        }

        public string DisplayStyle { get { return getDisplayStyle(); } }

        public int ComponentCount { get { return getComponentCount(); } }

        public int ResultSetCount { get { return getResultSetCount(); } }

        public int ShellLayer
        {
            // Assigned directly, unlike the other settings, so changing the layer does not clear
            // IsLoaded the way ShellFaceResultDisplay does.
            set { _Layer = value; }
            get { return _Layer; }
        }

        public string ResultType
        {
            set { SetResultUnitsType(value); }
            get { return GetResultUnitsType(); }
        }


        /// <summary>
        /// Indexes 0..3 are used by ShellFaceResultDisplay; WBShellBending maps to index 3
        /// ("Middle") and WBShellBoth to index 2, so the order is not the enum order.
        /// </summary>
        private static string[] ShellFaceTypesNames = { "Top", "Bottom", "Both", "Middle" };
        /// <summary>
        /// Get the shell surface that the result was queried on.
        /// </summary>
        public string ShellFaceResultDisplay
        {
            get
            {
                // Any face value other than the four listed reads back as an empty string.
                if (_ShellFace == ShellFaceTypes.WBShellTop)
                    return ShellFaceTypesNames[0];
                else if (_ShellFace == ShellFaceTypes.WBShellBottom)
                    return ShellFaceTypesNames[1];
                else if (_ShellFace == ShellFaceTypes.WBShellBending)
                    return ShellFaceTypesNames[3];
                else if (_ShellFace == ShellFaceTypes.WBShellBoth)
                    return ShellFaceTypesNames[2];
                return "";
            }
            set
            {
                // Matching is case-insensitive; an unknown name only raises an error and leaves
                // the previous face unchanged.
                if (value.ToLower().Equals("top"))
                    this._ShellFace = ShellFaceTypes.WBShellTop;
                else if (value.ToLower().Equals("bottom"))
                    this._ShellFace = ShellFaceTypes.WBShellBottom;
                else if (value.ToLower().Equals("both"))
                {
                    // "Both" is accepted but a warning is issued that only Top results are
                    // returned.
                    this._ShellFace = ShellFaceTypes.WBShellBoth;
                    DAAssemblyException.GenerateWarning((int)DAAssemblyException.ErrorCodes.UnsupportedFeature, "Shell Face result Display option Both will return Top results only");
                }
                else if (value.ToLower().Equals("middle"))
                    this._ShellFace = ShellFaceTypes.WBShellBending;
                else
                    DAAssemblyException.GenerateError("Invalid ShellfaceResultDisplay description: " + value + ".  Valid options are: Top, Bottom or Middle");
                // Marks the result as stale after every assignment, including an unknown name, so
                // values are gathered again on the next read.
                IsLoaded = false;
            }
        }

        /// <summary>
        /// Retrieve all gathered Elemental Values for the given Element.
        /// </summary>
        /// <param name="ElementId">Element Identifier</param>
        /// <returns>List of double values of all gathered Elemental Values in the given Element ID</returns>
        public double[] ElementalValues(int ElementId)
        {
            return GetElementResult(ElementId);
        }

        /// <summary>
        /// Retrieve Nodal Values for the given Node.
        /// </summary>
        /// <param name="NodeId">Node Identifier</param>
        /// <returns>List of double values of all components in the given Node ID</returns>
        public double[] NodalValues(int NodeId)
        {
            return GetNodalResult(NodeId);
        }

        /// <summary>
        /// Retrieve Nodal Values of an element.
        /// </summary>
        /// <param name="ElementId">Element Identifier</param>
        /// <param name="NodeId">Node Identifier</param>
        /// <returns>List of double values of component of the respective element and node</returns>
        public double[] ElementNodalValues(int ElementId, int NodeId)
        {
            return GetElementNodalResult(ElementId, NodeId);
        }

        /// <summary>
        /// Defines a coordinate system to transform the results to.
        /// </summary>
        /// <param name="AxesType">The axes type: Cartesian or Cylindrical</param>
        /// <param name="Axis1X">The X vector for the first z-axis </param>
        /// <param name="Axis1Y">The Y vector for the first z-axis</param>
        /// <param name="Axis1Z">The Z vector for the first z-axis</param>
        /// <param name="Axis2X">The X vector for the second z-axis</param>
        /// <param name="Axis2Y">The Y vector for the second z-axis</param>
        /// <param name="Axis2Z">The Z vector for the second z-axis</param>
        /// <param name="OriginX">The X vector for the coordinate origin</param>
        /// <param name="OriginY">The Y vector for the coordinate origin</param>
        /// <param name="OriginZ">The Z vector for the coordinate origin</param>
        public void DefineCoordinateSystem(string AxesType, double Axis1X, double Axis1Y, double Axis1Z, double Axis2X, double Axis2Y, double Axis2Z, double OriginX, double OriginY, double OriginZ)
        {
            // Axis and origin values are passed through in the same order as the parameters.
            DefineResultCoordinateSystem(AxesType, Axis1X, Axis1Y, Axis1Z, Axis2X, Axis2Y, Axis2Z, OriginX, OriginY, OriginZ);
        }

        /// <summary>
        /// Sets the unit system and the rotation and temperature units to use to evaluate the results
        /// </summary>
        /// <param name="UnitSystem">Unit System: MKS, NMM, .... </param>
        /// <param name="RotationUnits">Rotation unit deg, rad</param>
        /// <param name="TemperatureUnits">Temperature C, F</param>
        public void SetUnitsSystem(string UnitSystem, string RotationUnits, string TemperatureUnits)
        {
            // Strings such as "MKS", "deg" and "C" are passed through unchanged.
            this.SetResultUnitsSystem(UnitSystem, RotationUnits, TemperatureUnits);
        }


    }
}

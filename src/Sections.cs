/*
 * Holds cross-section dimensions in three types. SectionDataStructure_Base stores a section-type
 * tag and every dimension in protected fields. Its constructors and Init fill those fields, and
 * two internal write-only setters fill the second width and second flange thickness.
 * SectionDataStructure exposes the stored values as read-only properties, plus a Description
 * string chosen by the type tag. ShellSectionDataStructure stands apart and keeps a single
 * thickness. The deprecated methods warn on each call; all but Type() return the matching
 * property, and Type() returns the raw enum value.
 */
using Ans.Simulation.DesignAssessmentAssembly;
using System;
using System.Linq;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    public class SectionDataStructure_Base
    {
        #region .Internal Representation
        protected BeamTypes _Type;
        protected Double _Diameter; // Tube
        protected Double _Thickness; // Tube
        protected Double _WebThickness; // Beam
        protected Double _FlangeThickness; // Beam
        protected Double _FilletRadii; // Beam
        protected Double _Height; // Beam
        protected Double _Width; // Beam
        protected Double _FlangeThickness2; // Beam
        protected Double _Width2; // Beam

        /// <summary>
        /// Starts as BeamTypeUndefined with every dimension 0.0, so Description reports an unknown
        /// type until a type is assigned.
        /// </summary>
        public SectionDataStructure_Base()
        {
            _Type = BeamTypes.BeamTypeUndefined;
            _Diameter = 0.0;
            _Thickness = 0.0;
            _WebThickness = 0.0;
            _FlangeThickness = 0.0;
            _FilletRadii = 0.0;
            _Height = 0.0;
            _Width = 0.0;
            _FlangeThickness2 = 0.0;
            _Width2 = 0.0;
        }

        /// <summary>
        /// Sets eight of the ten fields; _FlangeThickness2 and _Width2 keep their default of 0.0
        /// and change only through the internal setters.
        /// </summary>
        public SectionDataStructure_Base(BeamTypes Type, Double Diameter, Double Thickness, Double WebThickness, Double FlangeThickness, Double FilletRadii, Double Height, Double Width)
        {
            _Type = Type;
            _Diameter = Diameter;
            _Thickness = Thickness;
            _WebThickness = WebThickness;
            _FlangeThickness = FlangeThickness;
            _FilletRadii = FilletRadii;
            _Height = Height;
            _Width = Width;
        }

        /// <summary>
        /// Refills the same eight fields as the constructor and leaves _FlangeThickness2 and
        /// _Width2 untouched. An object reused through Init therefore keeps its earlier second
        /// width and second flange thickness unless the internal setters run again.
        /// </summary>
        public void Init(BeamTypes Type, Double Diameter, Double Thickness, Double WebThickness, Double FlangeThickness, Double FilletRadii, Double Height, Double Width)
        {
            _Type = Type;
            _Diameter = Diameter;
            _Thickness = Thickness;
            _WebThickness = WebThickness;
            _FlangeThickness = FlangeThickness;
            _FilletRadii = FilletRadii;
            _Height = Height;
            _Width = Width;
        }
        #endregion
        
        // Internal Use
        internal Double Width2
        {
            // Write-only within the assembly; the value is read back through BeamWidth2 on
            // SectionDataStructure.
            set
            {
                _Width2 = value;
            }
        }

        // Internal Use
        internal Double FlangeThickness2
        {
            // Write-only within the assembly; the value is read back through BeamFlangeThickness2
            // on SectionDataStructure.
            set
            {
                _FlangeThickness2 = value;
            }
        }
    }


    /// <summary>
    /// Adds no state of its own; every member reads the base-class fields.
    /// </summary>
    public class SectionDataStructure : SectionDataStructure_Base
    {
        public SectionDataStructure()
        {
        }

        public SectionDataStructure(BeamTypes Type, Double Diameter, Double Thickness, Double WebThickness, Double FlangeThickness, Double FilletRadii, Double Height, Double Width)
            : base(Type, Diameter, Thickness, WebThickness, FlangeThickness, FilletRadii, Height, Width)
        {
        }

        #region .Properties
        /// <summary>
        /// Each property returns its stored field unchanged; a dimension that doesn't apply to the
        /// section type keeps whatever was stored, 0.0 unless set.
        /// </summary>
        public Double TubeDiameter
        {
            get
            {
                return _Diameter;
            }
        }

        public Double TubeThickness
        {
            get
            {
                return _Thickness;
            }
        }

        public Double BeamWebThickness
        {
            get
            {
                return _WebThickness;
            }
        }

        public Double BeamFlangeThickness
        {
            get
            {
                return _FlangeThickness;
            }
        }

        public Double BeamFlangeThickness2
        {
            get
            {
                return _FlangeThickness2;
            }
        }

        public Double BeamFilletRadii
        {
            get
            {
                return _FilletRadii;
            }
        }

        public Double BeamHeight
        {
            get
            {
                return _Height;
            }
        }

        public Double BeamWidth
        {
            get
            {
                return _Width;
            }
        }

        public Double BeamWidth2
        {
            get
            {
                return _Width2;
            }
        }

        public String Description
        {
            get
            {
                // Maps the type tag to a "code,category" string. The code doesn't always repeat
                // the enum name: BeamTypeCTUB gives "CHS,Tube" and BeamTypeHREC gives "RHS,Beam".
                // CTUB is the only case with the Tube category.
                switch(_Type)
                {
                    case BeamTypes.BeamTypeRECT:
                        return "RECT,Beam";

                    case BeamTypes.BeamTypeQUAD:
                        return "QUAD,Beam";

                    case BeamTypes.BeamTypeCSOL:
                        return "CSOL,Beam";

                    case BeamTypes.BeamTypeCTUB:
                        return "CHS,Tube";

                    case BeamTypes.BeamTypeCHAN:
                        return "CHAN,Beam";

                    case BeamTypes.BeamTypeZ:
                        return "Z,Beam";

                    case BeamTypes.BeamTypeL:
                        return "L,Beam";

                    case BeamTypes.BeamTypeI:
                        return "I,Beam";

                    case BeamTypes.BeamTypeT:
                        return "T,Beam";

                    case BeamTypes.BeamTypeHATS:
                        return "HATS,Beam";

                    case BeamTypes.BeamTypeHREC:
                        return "RHS,Beam";

                    case BeamTypes.BeamTypeASEC:
                        return "ASEC,Beam";

                    // BeamTypeUndefined and any enum value without a case get this text instead of
                    // a code.
                    default:
                        return "Unknown Section Data Type.";
                }
            }
        }

        #endregion

        #region .Deprecated
        /// <summary>
        /// Deprecated, Use Description.
        /// </summary>
        public int Type()
        {
            //Deprecation Warning
            string Notes = "To obtain a Description of the Section Type from the SectionData class, use SectionData.Description.";
            // Returns the enum's integer value, not the Description text that the warning points
            // to.
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return (int)_Type;
        }

        /// <summary>
        /// Deprecated, Use TubeDiameter.
        /// </summary>
        public Double Diameter()
        {
            //Deprecation Warning
            string Notes = "To obtain the Tube Diameter from the SectionData class, use SectionData.TubeDiameter.";
            // This accessor and each one after it warns on every call and then returns the
            // matching property's value.
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return TubeDiameter;
        }

        /// <summary>
        /// Deprecated, Use TubeThickness.
        /// </summary>
        public Double Thickness()
        {
            //Deprecation Warning
            string Notes = "To obtain the Tube Thickness from the SectionData class, use SectionData.TubeThickness.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return TubeThickness;
        }

        /// <summary>
        /// Deprecated, Use BeamWebThickness.
        /// </summary>
        public Double WebThickness()
        {
            //Deprecation Warning
            string Notes = "To obtain the Web Thickness from the SectionData class, use SectionData.BeamWebThickness.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return BeamWebThickness;
        }

        /// <summary>
        /// Deprecated, Use BeamFlangeThickness.
        /// </summary>
        public Double FlangeThickness()
        {
            //Deprecation Warning
            string Notes = "To obtain the Flange Thickness from the SectionData class, use SectionData.BeamFlangeThickness.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return BeamFlangeThickness;
        }

        /// <summary>
        /// Deprecated, Use BeamFilletRadii.
        /// </summary>
        public Double FilletRadii()
        {
            //Deprecation Warning
            string Notes = "To obtain the Fillet Radii from the SectionData class, use SectionData.BeamFilletRadii.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return BeamFilletRadii;
        }

        /// <summary>
        /// Deprecated, Use BeamHeight.
        /// </summary>
        public Double Height()
        {
            //Deprecation Warning
            string Notes = "To obtain the Beam Height from the SectionData class, use SectionData.BeamHeight.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return BeamHeight;
        }

        /// <summary>
        /// Deprecated, Use BeamWidth.
        /// </summary>
        public Double Width()
        {
            //Deprecation Warning
            string Notes = "To obtain the Beam Width from the SectionData, use SectionData.BeamWidth.";
            DAAssemblyException.GenerateDeprecateWarning(Notes);

            return BeamWidth;
        }

        #endregion
    }

    /// <summary>
    /// Keeps one shell thickness, independent of the beam section types; it is 0.0 when built
    /// without a value, and Init can overwrite it.
    /// </summary>
    public class ShellSectionDataStructure
    {

        #region .Internal Representation
        private Double _Thickness;

        public ShellSectionDataStructure()
        {
        }

        public void Init(Double Thickness)
        {
            _Thickness = Thickness;
        }

        public ShellSectionDataStructure(Double Thickness)
        {
            _Thickness = Thickness;
        }

        #endregion

        #region .Deprecated

        /// <summary>
        /// Returns the shell thickness.
        /// </summary>
        public Double Thickness()
        {
            // A plain accessor: unlike the other .Deprecated members in this document, it raises
            // no deprecation warning.
            return _Thickness;
        }
        #endregion
    }
}

using System.Linq;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Beam Section Types for Cross-Sections
    /// </summary>
    /// Types obtained from CPUBMC.PUB from theory reference
    // This is identical to the value passed into the TDROption of the Stress Tools Design Assessment
    public enum BeamTypes
    {
        /// <summary>
        /// These explicit values are passed straight to the TDROption, so they must not be
        /// renumbered.
        /// </summary>
        BeamTypeUndefined = 0,   //undefined
        BeamTypeRECT = 1,      // rectangular beam.
        BeamTypeQUAD = 2,      // quadrant shape
        BeamTypeCSOL = 3,      // solid circular rod.
        BeamTypeCTUB = 4,      // circular tube.
        BeamTypeCHAN = 5,      // semi-square or ubeam
        BeamTypeZ = 6,          //z shape
        BeamTypeL = 7,          //l shape
        BeamTypeI = 8,          //i shape
        BeamTypeT = 9,          //t shape
        BeamTypeHATS = 10,       //top-hat shape
        BeamTypeHREC = 11,       //hollow-rectangular
        BeamTypeASEC = 12,       //cannot be obtained from worksheets - use a lookup table sorry
        BeamTypeMESH = 13        //mesh type beam
    };
}

using System;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Integration Option Type for the Stress Tools DA
    /// </summary>
    // This is identical to the value passed into the TDROption of the Stress Tools Design Assessment
    public enum IntegrationOptionTypes
    {
        /// <summary>
        /// The member order gives the integer values 0 to 6 passed to the TDROption, so members
        /// must not be reordered.
        /// </summary>
        ResultModeNormalNoAverage, ResultModeNormalAverage, ResultModeNodalDiff, ResultModeNodalFrac, ResultModeElementalMean, ResultModeElementalDiff, ResultModeElementalFrac
    };
}

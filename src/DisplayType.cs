using System;

namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Display Type (mesh mapped, nodal, elemental, element nodal) for Stress Tools Design Assessment
    /// </summary>
    public enum DisplayType { Error, Nodal, Elemental, ElementNodal };
}

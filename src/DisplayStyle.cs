namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Display Style (component layout) of a DAResult, matching its result component style:
    /// 0 Scalar, 1 Vector, 2 Tensor, 3 Strain Tensor
    /// </summary>
    public enum DisplayStyle { WBDisplayStyleScalar = 0, WBDisplayStyleVectors = 1, WBDisplayStyleTensors = 2, WBDisplayStyleTensorPrincipals = 3 };
}

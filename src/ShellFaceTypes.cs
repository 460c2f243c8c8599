namespace Ans.Simulation.DesignAssessmentAssembly
{
    /// <summary>
    /// Shell Face type for the Stress Tools DA
    /// </summary>
    // This is identical to the value passed into the TDROption of the Stress Tools Design Assessment
    public enum ShellFaceTypes { WBShellUndefined = -1, WBShellTop = 0, WBShellBottom = 1, WBShellBoth = 2, WBShellBending = 3 };
}

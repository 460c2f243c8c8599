/*
 * Runs a script that writes a two-line input deck beside the solver output path and passes it to
 * Helper.RunMAPDL with command-line parameters. It then calls RunMAPDL again with an input file
 * that does not exist.
 */
using Xunit;

/// <summary>Issue: Helper.RunMAPDL through the solver stand-in, with the host object assigned.</summary>
public class SolverTests
{
    [Fact]
    public void RunMAPDLWritesTheOutputOrWarnsWhenTheInputIsMissing()
    {
        Sample sample = new Sample();
        string output = sample.Run(
            "from System.IO import File, Path\n" +
            "d = Path.GetDirectoryName(da.Helper.SolverOutputFilePath)\n" +
            "File.WriteAllLines(Path.Combine(d, 'deck.inp'), Array[str](['/PREP7', 'FINISH']))\n" +
            "da.Helper.RunMAPDL(Path.Combine(d, 'deck.inp'), Path.Combine(d, 'deck.out'), '-b -np 2')\n" +
            "print('output', list(File.ReadAllLines(Path.Combine(d, 'deck.out'))))\n" +
            "da.Helper.RunMAPDL(Path.Combine(d, 'missing.inp'), Path.Combine(d, 'missing.out'), '')\n" +
            "print('went on', File.Exists(Path.Combine(d, 'missing.out')))\n");
        Assert.Contains("RunScript: 1", output);
        // The output file echoes the parameters, then each input line numbered, then a count of
        // the lines read.
        Assert.Contains("'Parameters: -b -np 2', '1: /PREP7', '2: FINISH', 'Lines read: 2']", output);
        // A missing input is logged as a failure, but the script carries on and no output file is
        // created.
        Assert.Contains("## REASON - Failed to run MAPDL", output);
        Assert.Contains("went on False", output);
    }
}

using System;
using System.IO;
using Xunit;

// Controller and DAAssemblyException keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A copy of the example's sample in a fresh directory, run through the example host.</summary>
public class Sample
{
    public readonly string Dir;

    public Sample()
    {
        string source = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(source, "example", "sample")))
            source = Path.GetDirectoryName(source);
        source = Path.Combine(source, "example", "sample");
        Dir = Path.Combine(Path.GetTempPath(), "da-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        foreach (string f in new[] { "sample.caerep", "sample.mesh", "sample.py", "static.res", "modal.res" })
            if (File.Exists(Path.Combine(source, f)))
                File.Copy(Path.Combine(source, f), Path.Combine(Dir, f));
    }

    public string In(string name) { return Path.Combine(Dir, name); }

    /// <summary>Replaces text in the sample's caerep.</summary>
    public Sample Edit(string from, string to)
    {
        string caerep = In("sample.caerep");
        string text = File.ReadAllText(caerep);
        Assert.Contains(from, text);
        File.WriteAllText(caerep, text.Replace(from, to));
        return this;
    }

    /// <summary>Runs the Python 3 script through the example host; returns all it printed, log last.</summary>
    public string Run(string script, string caller = "Solve", string scriptPath = null)
    {
        string path = In("test.py");
        File.WriteAllText(path, "from System import Array, Double, Int32\nda = DesignAssessment\nmesh = da.MeshData\n" + script);
        return string.Join("\n", Host.Run(In("sample.caerep"), In("sample.mesh"), scriptPath ?? path, caller));
    }
}

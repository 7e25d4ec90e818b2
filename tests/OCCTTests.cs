/*
 * Checks the readers against sample files. The test class is its own context, so a test can set
 * cancellation beforehand and afterwards inspect the last progress value and the logged messages.
 */
using System.Collections.Generic;
using Trio.OCCTWrapper;
using Xunit;

public class OCCTTests : IProgressAndCancelContext
{
    /// <summary>
    /// The tests assume these OpenCascade sample files exist under this directory.
    /// </summary>
    const string Data = "/usr/share/opencascade/data/", Step = Data + "step/screw.step", Iges = Data + "iges/hammer.iges";
    bool canceled;
    double progress;
    List<string> messages = new();
    public bool IsCanceled() => canceled;
    public void SetIndetermined(bool value) { }
    public void SetProgress(double value) => progress = value;
    public void LogMessage(string message) => messages.Add(message);

    List<OCCTFace> Read(bool step, string file)
    {
        var faces = new List<OCCTFace>();
        ProcessFaceDelegate add = (IProgressAndCancelContext _, ref OCCTFace face) => faces.Add(face);
        if (step) OCCTWrapper.ReadSTEP_XCAF(file, this, add);
        else OCCTWrapper.ReadIGES_XCAF(file, this, add);
        return faces;
    }

    [Fact]
    public void ReadsStepIntoWholeTriangles()
    {
        var face = Assert.Single(Read(true, Step));
        // The last loop step sets n/n, so a completed read ends at exactly 1.
        Assert.Equal(1, progress);
        Assert.Equal("the product name", face.name);
        Assert.Equal(0, face.indices.Length % 3);
        // Every index must name an existing vertex, from 0 to the vertex count minus 1.
        Assert.All(face.indices, i => Assert.InRange(i, 0, face.vertices.Length - 1));
    }

    [Fact]
    public void ReadsIges() => Assert.NotEmpty(Read(false, Iges));

    [Fact]
    public void WrongFormatLogsAndGivesNoFace()
    {
        // The STEP reader prints no JSON line for an IGES file, so the only outcome is one log
        // message.
        Assert.Empty(Read(true, Iges));
        Assert.Equal(new[] { "Cannot read " + Iges }, messages);
    }

    [Fact]
    public void CanceledGivesNoFace()
    {
        // Set before reading, so the loop stops before the first face.
        canceled = true;
        Assert.Empty(Read(true, Step));
    }
}

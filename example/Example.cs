/*
 * Drives a plugin through the host's order of create, wait, clear the run flag, join, destroy,
 * cleanup and dispose. It then reads each command-line file as STEP when its extension is .step or
 * .stp and as IGES otherwise, printing each face's vertex count, triangle count and any valid
 * colour.
 */
#:project ../PluginLibrary
#:project ../Trio.OCCTWrapper
#:property PublishAot=false
using PluginLibrary;
using Trio.OCCTWrapper;

// The plugin manager's part.
var plugin = new PluginTrioBASIC();
Console.WriteLine($"Plugin_Create {plugin.Plugin_Create("TrioBASIC", default, out var info)} {info.Name}");
Thread.Sleep(300);
plugin.Plugin_ThreadRun = 0;
// Join prints false if the thread has not ended within a second of the flag being cleared.
Console.WriteLine($"Thread ended: {plugin.Plugin_Thread.Join(1000)}");
Console.WriteLine($"Plugin_Destroy {plugin.Plugin_Destroy()}, Plugin_Cleanup {plugin.Plugin_Cleanup()}");
plugin.Dispose();

ProcessFaceDelegate print = (IProgressAndCancelContext _, ref OCCTFace f) => Console.WriteLine(
    $"{f.name}: {f.vertices.Length} vertices, {f.indices.Length / 3} triangles{(f.color is { IsValid: true } c ? $", colour {c.r} {c.g} {c.b}" : "")}");
foreach (var file in args)
    if (Path.GetExtension(file) is ".step" or ".stp")
        OCCTWrapper.ReadSTEP_XCAF(file, new Context(), print);
    else
        OCCTWrapper.ReadIGES_XCAF(file, new Context(), print);

class Context : IProgressAndCancelContext
{
    public bool IsCanceled() => false;
    public void SetIndetermined(bool value) { }
    public void SetProgress(double value) { }
    public void LogMessage(string message) => Console.WriteLine(message);
}

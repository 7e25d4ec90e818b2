// Reads with OCCT's XCAF readers from the npm package occt-import-js, run by Node.
using System.Diagnostics;
using System.Linq;
using System.Text.Json;

namespace Trio.OCCTWrapper
{
    /// <summary>
    /// Runs one Node child process per read and hands each deserialized face to the caller's
    /// delegate, with progress and cancellation checks.
    /// </summary>
    internal static class Importer
    {
        // One JSON line of OCCTFace; points come placed.
        private const string Script = @"const [r, f] = process.argv.slice(1), v = (a, i) => ({ x: a[i], y: a[i + 1], z: a[i + 2] });
require('occt-import-js')().then(o => {
  const t = o[r](require('fs').readFileSync(f), null);
  if (t.success) console.log(JSON.stringify(t.meshes.map(({ name, brep_faces: [b], color: c = b.color, attributes: { position: { array: p }, normal: { array: n } }, index }) => ({
    name, color: c ? { r: c[0], g: c[1], b: c[2], a: 1 } : null, indices: index.array, transform: { M11: 1, M22: 1, M33: 1 },
    vertices: Array.from({ length: p.length / 3 }, (_, i) => ({ pos: v(p, 3 * i), normal: v(n, 3 * i) }))
  }))));
});";

        /// <summary>
        /// The reader name reaches the script as argv and is called as o[r], so it must name a
        /// function of the occt-import-js module.
        /// </summary>
        public static void OCCTWrapper_ReadSTEP_XCAF(string fileName, IProgressAndCancelContext context, ProcessFaceDelegate action) => Read("ReadStepFile", fileName, context, action);

        public static void OCCTWrapper_ReadIGES_XCAF(string fileName, IProgressAndCancelContext context, ProcessFaceDelegate action) => Read("ReadIgesFile", fileName, context, action);

        private static void Read(string reader, string fileName, IProgressAndCancelContext context, ProcessFaceDelegate action)
        {
            // Progress is indeterminate while Node runs, because the face count is known only once
            // its output is parsed.
            context.SetIndetermined(true);
            // With -e, Node puts its own path at argv[0], so the script's slice(1) yields the
            // reader name and then the file name.
            using var node = Process.Start(new ProcessStartInfo("node") { RedirectStandardOutput = true, ArgumentList = { "-e", Script, reader, fileName } });
            // ReadToEnd blocks until Node closes its output. Only the last line starting with '['
            // is kept, and none is printed when the reader reports no success.
            var json = node.StandardOutput.ReadToEnd().Split('\n').LastOrDefault(l => l.StartsWith('[')); // OCCT prints too
            context.SetIndetermined(false);
            if (json == null)
            {
                context.LogMessage("Cannot read " + fileName);
                return;
            }
            // IncludeFields lets the serializer fill public fields as well as properties.
            var faces = JsonSerializer.Deserialize<OCCTFace[]>(json, new JsonSerializerOptions { IncludeFields = true });
            // Cancellation is checked before each face. With 4 faces, progress goes 0.25, 0.5,
            // 0.75, 1.0.
            for (int i = 0; i < faces.Length && !context.IsCanceled(); i++)
            {
                action(context, ref faces[i]);
                context.SetProgress((i + 1.0) / faces.Length);
            }
        }
    }
}

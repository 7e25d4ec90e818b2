/*
 * Declares the data shapes and the callback contract for reading STEP and IGES files through
 * Importer. The two static entry points pass a file name, a progress-and-cancel context and a
 * per-face delegate straight on to Importer; the delegate receives that context and an OCCTFace by
 * reference.
 */
using System.Runtime.InteropServices;

namespace Trio.OCCTWrapper
{
    public interface IProgressAndCancelContext
    {
        /// <summary>
        /// U1 marshals the bool as a single byte rather than the default four-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsCanceled();
        void SetIndetermined([MarshalAs(UnmanagedType.U1)] bool value);
        void SetProgress(double value);
        void LogMessage(string message);
    }

    public struct OCCTVector3f
    {
        public float x, y, z;
    }

    public struct OCCTVertex
    {
        public OCCTVector3f pos;
        public OCCTVector3f normal;
    }

    public struct OCCTTransform
    {
        /// <summary>
        /// Only three rows of four are stored; there is no fourth row.
        /// </summary>
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
    }

    public struct OCCTColor4f
    {
        public float r, g, b, a;

        public bool IsValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Zero in all four channels counts as invalid, so (0,0,0,0) is rejected while
                // (0,0,0,0.5) is valid.
                return ! (r == 0f && g == 0f && b == 0f && a == 0f);
            }
        }
    }

    public struct OCCTFace
    {
        public OCCTTransform transform;
        /// <summary>
        /// Nullable, so a face can carry no color at all.
        /// </summary>
        public OCCTColor4f? color;
        public string name;
        public OCCTVertex[] vertices;
        public int[] indices;
    }

    public delegate void ProcessFaceDelegate(IProgressAndCancelContext context, ref OCCTFace face);

    public sealed class OCCTWrapper
    {
        public static void ReadSTEP_XCAF(string fileName, IProgressAndCancelContext context, ProcessFaceDelegate action)
        {
            Importer.OCCTWrapper_ReadSTEP_XCAF(fileName, context, action);
        }

        public static void ReadIGES_XCAF(string fileName, IProgressAndCancelContext context, ProcessFaceDelegate action)
        {
            Importer.OCCTWrapper_ReadIGES_XCAF(fileName, context, action);
        }
    }
}

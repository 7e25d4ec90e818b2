/*
 * Creation defers to the base class and maps its result to 0 or -1, the worker thread idles until
 * its run flag clears, and disposal goes through a disposing flag before finalization is
 * suppressed.
 */
using System.Threading;

namespace PluginLibrary
{
    public class PluginTrioBASIC : Plugin, System.IDisposable
    {
        public PluginTrioBASIC()
        {
        }

        private void ReleaseResources()
        {
        }

        public override int Plugin_Create(string PluginName, PluginManagerInfo managerInfo, out PluginInfo pluginInfo)
        {
            int num = -1;
            if (base.Plugin_Create(PluginName, managerInfo, out pluginInfo) >= 0)
            {
                // The bitwise complement turns -1 into 0, so a non-negative base result gives 0
                // and any failure leaves -1.
                num = ~num;
            }
            return num;
        }

        public override int Plugin_Destroy()
        {
            return -1;
        }

        public override int Plugin_Cleanup()
        {
            return -1;
        }

        protected override void Plugin_ThreadFunc()
        {
            // Checks the run flag every 100 ms, so a stop can take about that long to be seen; a
            // flag already zero returns at once.
            if (Plugin_ThreadRun != 0)
            {
                do
                {
                    Thread.Sleep(100);
                }
                while (Plugin_ThreadRun != 0);
            }
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }

        public sealed override void Dispose()
        {
            Dispose(disposing: true);
            // Finalization is skipped because release has already run through the call above.
            System.GC.SuppressFinalize(this);
        }
    }
}

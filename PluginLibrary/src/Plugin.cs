/*
 * Base for host-loaded plugins. Creation always fills the info with the given name, and for a
 * non-empty name it also sets the run flag and starts a background thread on the subclass's thread
 * function.
 */
using System.Threading;

namespace PluginLibrary
{
    public struct PluginManagerInfo { }

    public struct PluginInfo
    {
        public string Name;
    }

    // Plugin_ThreadFunc runs on its own thread until the host clears Plugin_ThreadRun.
    public abstract class Plugin
    {
        /// <summary>
        /// Volatile so the thread function sees a write of 0 made from the host's thread.
        /// </summary>
        public volatile int Plugin_ThreadRun;
        public Thread Plugin_Thread;

        public virtual int Plugin_Create(string PluginName, PluginManagerInfo managerInfo, out PluginInfo pluginInfo)
        {
            // Assigned before the name check because an out parameter must be set on every return
            // path, so even a -1 result carries the name.
            pluginInfo = new PluginInfo { Name = PluginName };
            if (string.IsNullOrEmpty(PluginName))
            {
                return -1;
            }
            // Set before Start so the thread function reads 1 from its first check.
            Plugin_ThreadRun = 1;
            Plugin_Thread = new Thread(Plugin_ThreadFunc) { IsBackground = true };
            Plugin_Thread.Start();
            return 0;
        }

        public abstract int Plugin_Destroy();
        public abstract int Plugin_Cleanup();
        protected abstract void Plugin_ThreadFunc();
        public abstract void Dispose();
    }
}

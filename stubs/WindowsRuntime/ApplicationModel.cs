// Stand-in for Windows.ApplicationModel: activation and suspension arguments, design mode, and the
// resource map, which reads the app's .resw files from beside the program.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Windows.ApplicationModel
{
    public static class DesignMode
    {
        /// <summary>
        /// Always false here, where Windows gives true while the code runs inside the XAML
        /// designer.
        /// </summary>
        public static bool DesignModeEnabled => false;
    }

    public sealed class SuspendingEventArgs
    {
        public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation();
    }

    public sealed class SuspendingOperation
    {
        private int pending;
        private readonly TaskCompletionSource done = new TaskCompletionSource();

        public SuspendingDeferral GetDeferral()
        {
            pending++;
            return new SuspendingDeferral(this);
        }

        internal void Release()
        {
            if (--pending == 0) done.TrySetResult();
        }

        /// <summary>Completes once every deferral taken is complete.</summary>
        internal Task Done()
        {
            if (pending == 0) done.TrySetResult();
            return done.Task;
        }
    }

    public sealed class SuspendingDeferral
    {
        private readonly SuspendingOperation operation;
        internal SuspendingDeferral(SuspendingOperation operation) { this.operation = operation; }
        public void Complete() => operation.Release();
    }
}

namespace Windows.ApplicationModel.Activation
{
    public enum ApplicationExecutionState { NotRunning, Running, Suspended, Terminated, ClosedByUser }

    /// <summary>
    /// Empty here; the Windows SplashScreen also has ImageLocation and a Dismissed event.
    /// </summary>
    public sealed class SplashScreen { }

    public class LaunchActivatedEventArgs
    {
        public LaunchActivatedEventArgs(ApplicationExecutionState previousExecutionState)
        {
            PreviousExecutionState = previousExecutionState;
        }

        public ApplicationExecutionState PreviousExecutionState { get; }
        public SplashScreen SplashScreen { get; } = new SplashScreen();
    }

    public class SearchActivatedEventArgs : LaunchActivatedEventArgs
    {
        public SearchActivatedEventArgs(ApplicationExecutionState previousExecutionState, string queryText)
            : base(previousExecutionState)
        {
            QueryText = queryText;
        }

        public string QueryText { get; }
    }
}

namespace Windows.ApplicationModel.Resources.Core
{
    public sealed class ResourceManager
    {
        public static ResourceManager Current { get; } = new ResourceManager();
        public ResourceMap MainResourceMap { get; } = new ResourceMap(null);
    }

    public sealed class ResourceMap
    {
        private readonly string name;
        internal ResourceMap(string name) { this.name = name; }

        public ResourceMap GetSubtree(string reference) => new ResourceMap(reference);

        /// <summary>The value of a key in the first &lt;name&gt;.resw found beside the program, or null.</summary>
        public ResourceCandidate GetValue(string key)
        {
            var value = Directory.EnumerateFiles(AppContext.BaseDirectory, name + ".resw", SearchOption.AllDirectories)
                .SelectMany(f => XDocument.Load(f).Root.Elements("data"))
                .FirstOrDefault(d => (string)d.Attribute("name") == key);
            // A key that is not found gives null in this stub, where Windows throws.
            return value == null ? null : new ResourceCandidate((string)value.Element("value"));
        }
    }

    public sealed class ResourceCandidate
    {
        internal ResourceCandidate(string value) { ValueAsString = value; }
        public string ValueAsString { get; }
    }
}

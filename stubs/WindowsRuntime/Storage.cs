// Stand-in for Windows.Storage and Windows.System: the app's data folders and files. The local
// folder is the path in WINRT_LOCAL_FOLDER, else LocalState beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage
{
    public sealed class ApplicationData
    {
        public static ApplicationData Current { get; } = new ApplicationData();

        public ApplicationDataContainer RoamingSettings { get; } = new ApplicationDataContainer();

        public StorageFolder LocalFolder
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("WINRT_LOCAL_FOLDER") ?? Path.Combine(AppContext.BaseDirectory, "LocalState");
                Directory.CreateDirectory(path);
                return new StorageFolder(path);
            }
        }
    }

    public sealed class ApplicationDataContainer
    {
        /// <summary>
        /// Held in memory only and lost at exit; Windows stores roaming settings and syncs them
        /// across devices.
        /// </summary>
        public IDictionary<string, object> Values { get; } = new Dictionary<string, object>();
    }

    public sealed class StorageFolder
    {
        internal StorageFolder(string path) { Path = path; }
        public string Path { get; }
    }

    public sealed class StorageFile
    {
        private StorageFile(string path) { Path = path; }
        public string Path { get; }

        public static IAsyncOperation<StorageFile> GetFileFromPathAsync(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException(path);
            return Task.FromResult(new StorageFile(path)).AsAsyncOperation();
        }
    }
}

namespace Windows.Storage.Pickers
{
    public enum PickerLocationId { DocumentsLibrary, ComputerFolder, Desktop, Downloads }

    public sealed class FileOpenPicker
    {
        public PickerLocationId SuggestedStartLocation { get; set; }
        public IList<string> FileTypeFilter { get; } = new List<string>();
    }
}

namespace Windows.System
{
    public static class Launcher
    {
        public static IAsyncOperation<bool> LaunchFileAsync(Storage.StorageFile file)
        {
            // Only prints the path, where Windows opens the file in its default app.
            Console.WriteLine("Launched " + file.Path);
            return Task.FromResult(true).AsAsyncOperation();
        }
    }
}

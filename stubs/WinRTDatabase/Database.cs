// Stand-in for the WinRTDatabase library: a database is a folder of that name in the app's local
// folder, each table a JSON file in it. SaveAsync writes every table as it stands at the call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Windows.Storage;

namespace WinRTDatabase
{
    public class Table<T> : Collection<T>
    {
        public Table(IEnumerable<T> items) : base(new List<T>(items)) { }
    }

    public sealed class Database
    {
        private static readonly object fileLock = new object();
        private readonly string folder;
        private readonly Dictionary<Type, IList> tables = new Dictionary<Type, IList>();

        private Database(string folder)
        {
            this.folder = folder;
        }

        private static string FolderOf(string name) => Path.Combine(ApplicationData.Current.LocalFolder.Path, name);

        private string FileOf(Type type) => Path.Combine(folder, type.FullName + ".json");

        public static Task<bool> DoesDatabaseExistsAsync(string name) => Task.FromResult(Directory.Exists(FolderOf(name)));

        public static Task<Database> CreateDatabaseAsync(string name) => Task.FromResult(new Database(FolderOf(name)));

        public static Task<Database> OpenDatabaseAsync(string name) => Task.FromResult(new Database(FolderOf(name)));

        public void CreateTable<T>()
        {
            tables[typeof(T)] = new Table<T>(new T[0]);
        }

        /// <summary>The table of T, read from its file the first time.</summary>
        public Task<Table<T>> Table<T>()
        {
            if (!tables.TryGetValue(typeof(T), out var table))
            {
                string file = FileOf(typeof(T));
                tables[typeof(T)] = table = new Table<T>(File.Exists(file) ? JsonSerializer.Deserialize<List<T>>(File.ReadAllText(file)) : new List<T>());
            }
            return Task.FromResult((Table<T>)table);
        }

        public Task SaveAsync()
        {
            lock (fileLock)
            {
                Directory.CreateDirectory(folder);
                foreach (var table in tables)
                    File.WriteAllText(FileOf(table.Key), JsonSerializer.Serialize(table.Value, table.Value.GetType()));
            }
            return Task.CompletedTask;
        }
    }
}

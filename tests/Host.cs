/*
 * Shared plumbing for the tests. TourApiHost's static constructor starts the local TourApi server,
 * logs every request path, and sets http_proxy for this process; it runs on first use of any
 * TourApiHost member. AppRun runs the app on its own thread in this process, with a pipe as its
 * input. It posts test code to the app's UI thread through Functions.BaseContext. AppProcess runs
 * KTour.dll as a child process and collects its output lines. Parallel test runs are off because
 * AppRun changes process-wide state: environment variables, Functions.BaseContext and
 * Window.Current.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using KTour;
using KTour.Common;
using KTour.ViewModels;
using Microsoft.AspNetCore.Builder;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KTour.Tests
{
    /// <summary>The TourAPI stand-in server, started once on a free port; http_proxy points this process and the apps it starts at it.</summary>
    public static class TourApiHost
    {
        public static readonly string Proxy;
        public static readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

        static TourApiHost()
        {
            var server = TourApi.Server.Build("0");
            // This middleware is added before StartAsync, so it records each request path before
            // passing the request on. StartTests reads the queue to see which endpoints were asked
            // for.
            server.Use(async (context, next) =>
            {
                Requests.Enqueue(context.Request.Path.Value);
                await next();
            });
            server.StartAsync().Wait();
            // Proxy takes the address the server actually bound to, read from its Urls after
            // start.
            Proxy = server.Urls.First();
            // HttpClient builds its default proxy from http_proxy when it is first used, so this
            // must run before any request. Child processes started afterwards inherit the variable
            // too.
            Environment.SetEnvironmentVariable("http_proxy", Proxy);
        }

        /// <summary>A proxy address on this machine where nothing listens.</summary>
        public static string DeadProxy()
        {
            // Port 0 makes the OS choose a free port. Stopping the listener then leaves an address
            // where a connection is expected to find nothing listening.
            var unused = new TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            string address = "http://" + unused.LocalEndpoint;
            unused.Stop();
            return address;
        }

        public static void Until(Func<bool> condition)
        {
            // SpinUntil re-checks the condition until it is true or 20 seconds pass. If time runs
            // out, the test fails with "timed out".
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(20)), "timed out");
        }

        /// <summary>What the code prints on standard output while it runs.</summary>
        public static string Printed(Func<Task> action)
        {
            // Console.Out is swapped for the whole process, so output from other threads during
            // the action is captured as well. The finally block restores it even when Wait throws.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { action().Wait(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }
    }

    /// <summary>The app started in this process through the stand-in's start, with a search box to type into.</summary>
    public sealed class AppRun : IDisposable
    {
        private readonly StreamWriter searchBox;
        private readonly Thread thread;
        public readonly string Folder;

        public AppRun(string query = null, string folder = null)
        {
            Assert.NotNull(TourApiHost.Proxy);
            // Each run gets a fresh temp folder unless one is passed in. The folder is exported as
            // WINRT_LOCAL_FOLDER so the app's local files land there, and passing an earlier run's
            // Folder reopens that run's saved data.
            Folder = folder ?? Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("WINRT_LOCAL_FOLDER", Folder);
            // BaseContext is cleared so that the wait below sees the new app's context, not one
            // left behind by an earlier run.
            Functions.BaseContext = null;
            // The test writes lines into the server end of the pipe, and the app reads the client
            // end as its input. AutoFlush delivers each Type line at once.
            var pipe = new AnonymousPipeServerStream(PipeDirection.Out);
            var input = new StreamReader(new AnonymousPipeClientStream(PipeDirection.In, pipe.ClientSafePipeHandle));
            searchBox = new StreamWriter(pipe) { AutoFlush = true };
            // A given query becomes the single launch argument, which the search tests use as a
            // cold-start search.
            thread = new Thread(() => Application.Start(p => new App(), query == null ? new string[0] : new[] { query }, input));
            thread.Start();
            // This wait polls directly rather than through Ui, because Ui itself needs
            // BaseContext.
            TourApiHost.Until(() => Functions.BaseContext != null);
            Until(() => Frame != null);
        }

        public ViewModelLocator Locator => (ViewModelLocator)Application.Current.Resources["Locator"];

        public Frame Frame => Window.Current.Content as Frame;

        public void Type(string line) => searchBox.WriteLine(line);

        /// <summary>Runs on the app's UI thread and gives back what it returns.</summary>
        public T Ui<T>(Func<T> function)
        {
            var done = new TaskCompletionSource<T>();
            // Post queues the function on the app's context. Any exception is stored in the task,
            // so Result rethrows it (wrapped in AggregateException) on the test thread.
            Functions.BaseContext.Post(_ =>
            {
                try { done.SetResult(function()); }
                catch (Exception e) { done.SetException(e); }
            }, null);
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)), "the UI thread did not answer");
            return done.Task.Result;
        }

        public void Ui(Action action) => Ui(() => { action(); return 0; });

        /// <summary>
        /// Each poll is a separate UI call, so every read of the condition happens on the UI
        /// thread.
        /// </summary>
        public void Until(Func<bool> condition) => TourApiHost.Until(() => Ui(condition));

        public void Dispose()
        {
            // Closing the pipe ends the app's input, and the app thread is then expected to finish
            // within 20 seconds.
            searchBox.Close();
            Assert.True(thread.Join(TimeSpan.FromSeconds(20)), "the app did not end");
        }
    }

    /// <summary>The app started as its own program, its standard output read line by line.</summary>
    public sealed class AppProcess
    {
        private readonly Process process;
        private readonly List<string> lines = new List<string>();

        public AppProcess(string folder, string proxy = null)
        {
            // The built KTour.dll is taken from next to the test assembly and run under dotnet,
            // with its input and output redirected.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "KTour.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            start.Environment["WINRT_LOCAL_FOLDER"] = folder;
            // The proxy defaults to the local server; a DeadProxy address makes every request
            // fail.
            start.Environment["http_proxy"] = proxy ?? TourApiHost.Proxy;
            process = Process.Start(start);
            // The handler runs on a pool thread, and the lock keeps it from racing Output. A null
            // Data marks the end of the stream and is skipped.
            process.OutputDataReceived += (s, e) => { lock (lines) if (e.Data != null) lines.Add(e.Data); };
            process.BeginOutputReadLine();
        }

        public string Output { get { lock (lines) return string.Join("\n", lines); } }

        public void WaitFor(string text) => TourApiHost.Until(() => Output.Contains(text));

        public void Type(string line) => process.StandardInput.WriteLine(line);

        public int End()
        {
            // Closing standard input is how the app is told to end. The exit code is read only
            // after it exits within 20 seconds.
            process.StandardInput.Close();
            Assert.True(process.WaitForExit(20000), "the app did not end");
            return process.ExitCode;
        }
    }
}

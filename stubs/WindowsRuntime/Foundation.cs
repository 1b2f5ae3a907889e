// Stand-in for Windows.Foundation: an IAsyncOperation that wraps a Task and can be awaited, and the
// geometry structs that the app reads.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Foundation
{
    /// <summary>
    /// Only awaitable here; the Windows interface also offers GetResults, Status and a Completed
    /// handler.
    /// </summary>
    public interface IAsyncOperation<TResult>
    {
        TaskAwaiter<TResult> GetAwaiter();
    }

    internal sealed class TaskOperation<TResult> : IAsyncOperation<TResult>
    {
        private readonly Task<TResult> task;
        public TaskOperation(Task<TResult> task) { this.task = task; }
        public TaskAwaiter<TResult> GetAwaiter() => task.GetAwaiter();
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public Rect(Point point, Size size) : this(point.X, point.Y, size.Width, size.Height) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Top is the only edge here; the Windows Rect also has Left, Right and Bottom.
        /// </summary>
        public double Top => Y;
    }
}

namespace Windows.Foundation.Metadata
{
    [global::System.AttributeUsage(global::System.AttributeTargets.All)]
    public sealed class WebHostHiddenAttribute : global::System.Attribute { }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static IAsyncOperation<TResult> AsAsyncOperation<TResult>(this Task<TResult> source) => new TaskOperation<TResult>(source);
    }
}

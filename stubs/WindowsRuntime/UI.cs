// Stand-in for Windows.UI, Windows.UI.Core and Windows.UI.Popups: a colour, a window of fixed size,
// and a message dialog that prints its title and content and answers with its default command.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.UI
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }
}

namespace Windows.UI.Core
{
    public sealed class CoreWindow
    {
        /// <summary>
        /// Fixed here; Windows reports the window's real bounds.
        /// </summary>
        public Rect Bounds { get; } = new Rect(0, 0, 1366, 768);
    }
}

namespace Windows.UI.Popups
{
    public delegate void UICommandInvokedHandler(IUICommand command);

    public interface IUICommand
    {
        object Id { get; }
    }

    public sealed class UICommand : IUICommand
    {
        public UICommand(string label, UICommandInvokedHandler action, object commandId)
        {
            Label = label;
            Invoked = action;
            Id = commandId;
        }

        public string Label { get; }
        public object Id { get; }
        public UICommandInvokedHandler Invoked { get; }
    }

    public sealed class MessageDialog
    {
        public MessageDialog(string content, string title)
        {
            Content = content;
            Title = title;
        }

        public string Content { get; set; }
        public string Title { get; set; }
        public IList<IUICommand> Commands { get; } = new List<IUICommand>();
        public uint DefaultCommandIndex { get; set; }

        public IAsyncOperation<IUICommand> ShowAsync()
        {
            Console.WriteLine("[" + Title + "] " + Content);
            // Picks the default command at once, where Windows waits for the user to choose one.
            IUICommand command = Commands.Count > 0 ? Commands[(int)DefaultCommandIndex] : new UICommand("Close", null, null);
            (command as UICommand)?.Invoked?.Invoke(command);
            return Task.FromResult(command).AsAsyncOperation();
        }
    }
}

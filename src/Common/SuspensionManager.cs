/*
 * Keeps a table of frames under string keys and, on SaveAsync, writes each frame's navigation
 * state as a Frame element with a Key attribute into one XML file in the app's local folder,
 * overwriting it. Any failure while building or writing is rethrown wrapped in
 * SuspensionManagerException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.Storage;
using Windows.UI.Xaml.Controls;

namespace KTour.Common
{
    /// <summary>
    /// 등록된 Frame의 탐색 상태를 일시 중단 시 로컬 폴더에 저장합니다.
    /// </summary>
    public static class SuspensionManager
    {
        private const string sessionStateFilename = "_sessionState.xml";
        private static Dictionary<string, Frame> registeredFrames = new Dictionary<string, Frame>();

        public static void RegisterFrame(Frame frame, string sessionStateKey)
        {
            // Registering a key again replaces its frame, so each key saves one state.
            registeredFrames[sessionStateKey] = frame;
        }

        public static async Task SaveAsync()
        {
            try
            {
                var state = new XElement("SessionState",
                    registeredFrames.Select(p => new XElement("Frame", new XAttribute("Key", p.Key), p.Value.GetNavigationState())));
                await File.WriteAllTextAsync(Path.Combine(ApplicationData.Current.LocalFolder.Path, sessionStateFilename), state.ToString());
            }
            catch (Exception e)
            {
                throw new SuspensionManagerException(e);
            }
        }
    }
}

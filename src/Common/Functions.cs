/*
 * Static helpers shared across the app. Typed readers turn an XElement's text into int, string,
 * DateTime, double or float, with fallback values for null or non-XElement input. Dialog helpers
 * show a notice or an OK/Cancel question. Other helpers handle colours, file pickers, launching
 * files, frame navigation, roaming settings and resource strings. Popup helpers create a
 * UserControl from its type, size it from the window bounds and open it; one uses GetElementRect
 * to place the popup below an element. The only shared state is the single notice dialog with its
 * busy flag, and a SynchronizationContext stored through BaseContext.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.ApplicationModel.Resources.Core;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;


namespace KTour.Common
{
    public static class Functions
    {
        #region Constant

        public const string MobileOS = "WIN";
        public const string MobileApp = "KoreaTourGuide";

        #endregion

        #region Member

        /// <summary>
        /// One dialog reused by every MsgBox call; its title is set only when it is first created.
        /// </summary>
        private static MessageDialog msg;
        /// <summary>
        /// True while the shared dialog is on screen, so a second MsgBox call returns without
        /// showing anything and its message is dropped.
        /// </summary>
        private static bool isShow = false;
        private static SynchronizationContext baseContext;

        #endregion

        #region 공공데이터 서비스 API Variable

        /// <summary>
        /// Returns the service key passed through Uri.EscapeDataString, so it can be placed
        /// directly into a query string.
        /// </summary>
        public static string ApiKey
        {
            get
            {
                string apikey = Uri.EscapeDataString("YOUR_SERVICE_KEY");
                return apikey;
            }

        }
        #endregion


        /// <summary>
        /// XElement int 값 반환
        /// </summary>
        /// <param name="value">element</param>
        /// <returns>변환된 Int값</returns>
        public static int GetInt(object element)
        {
            // Stays -1 when the argument is null or is not an XElement, because only the exact
            // type name "XElement" is matched.
            int result = -1;
            if (element != null)
            {
                switch (element.GetType().Name)
                {
                    case "XElement":
                        XElement xElement = element as XElement;
                        // An empty element reads as 0 rather than -1, while non-numeric text makes
                        // Convert.ToInt32 throw FormatException.
                        result = Convert.ToInt32(!string.IsNullOrEmpty(xElement.Value) ? xElement.Value : "0");
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// XElement String 값 반환
        /// </summary>
        /// <param name="value">element</param>
        /// <returns>변환된 String값</returns>
        public static string GetString(object element)
        {
            string result = string.Empty;
            if (element != null)
            {
                switch (element.GetType().Name)
                {
                    case "XElement":
                        XElement xElement = element as XElement;
                        // Surrounding whitespace is trimmed, so an element holding only spaces
                        // yields an empty string.
                        result = xElement.Value.Trim();
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// XElement DateTime 값 반환
        /// </summary>
        /// <param name="value">element</param>
        /// <returns>변환된 DateTime값</returns>
        public static DateTime GetDateTime(object element)
        {
            // DateTime.MinValue marks a null or non-XElement argument; text that cannot be parsed
            // throws instead.
            DateTime result = DateTime.MinValue;
            if (element != null)
            {
                switch (element.GetType().Name)
                {
                    case "XElement":
                        XElement xElement = element as XElement;
                        result = DateTime.Parse(xElement.Value);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// XElement Double 값 반환
        /// </summary>
        /// <param name="value">element</param>
        /// <returns>변환된 Double값</returns>
        public static double GetDouble(object element)
        {
            double result = -1;
            if (element != null)
            {
                switch (element.GetType().Name)
                {
                    case "XElement":
                        XElement xElement = element as XElement;
                        // Unlike GetInt there is no empty-text fallback, and the text is parsed
                        // with the current culture's number format.
                        result = Convert.ToDouble(xElement.Value);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// XElement Single 값 반환
        /// </summary>
        /// <param name="value">element</param>
        /// <returns>변환된 Single값</returns>
        public static float GetSingle(object element)
        {
            float result = -1F;
            if (element != null)
            {
                switch (element.GetType().Name)
                {
                    case "XElement":
                        XElement xElement = element as XElement;
                        // Parsed with the current culture, like GetDouble, with -1 kept only for
                        // null or non-XElement input.
                        result = Convert.ToSingle(xElement.Value);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Message Box
        /// </summary>
        /// <param name="message"></param>
        public async static void MsgBox(string message)
        {

            if (msg == null)
            {
                msg = new MessageDialog(message, GetResString("Message_Notification"));
            }

            if (isShow)
                return;

            isShow = true;

            // Content is updated on every call because the dialog object is reused across calls.
            msg.Content = message;

            await msg.ShowAsync();

            // Cleared only after the user closes the dialog, which lets the next message through.
            isShow = false;

        }

        /// <summary>
        /// 호출 메서드에 의해 확인 창이 표시됩니다.
        /// </summary>
        /// <param name="message">메시지</param>
        /// <returns>확인/취소 여부 반환</returns>
        public async static Task<bool> Confirm(string message)
        {
            var msg = new MessageDialog(message, GetResString("Message_Confirm"));
            msg.Commands.Add(new UICommand("OK", _ => { }, "0"));
            msg.Commands.Add(new UICommand("Cancel", _ => { }, "1"));
            // Enter activates Cancel, so the question is not accepted by accident.
            msg.DefaultCommandIndex = 1;
            IUICommand cmd = await msg.ShowAsync();
            // Commands are identified by the Id strings given above, so only "OK" returns true.
            if (cmd.Id.ToString() == "0")
                return true;
            else
                return false;
        }

        /// <summary>
        /// FileOpenPicker 를 생성합니다.
        /// </summary>
        /// <param name="extensions">배열</param>
        /// <param name="locationId">PickerLocationId 속성</param>
        /// <returns></returns>
        public static FileOpenPicker CreateFilePicker(string[] extensions, PickerLocationId locationId)
        {
            var p = new FileOpenPicker();
            p.SuggestedStartLocation = locationId;
            // Each entry must be a file-type filter such as ".pdf" or "*".
            foreach (string ext in extensions)
            {
                p.FileTypeFilter.Add(ext);
            }

            return p;
        }

        /// <summary>
        /// RGB 색상을 가져옵니다.
        /// </summary>
        /// <param name="rgbColor">RGB값</param>
        /// <returns>ARGB 컬러</returns>
        public static Color FromStringColor(string rgbColor)
        {
            Color c = new Color();

            // Expects "#AARRGGBB"; index 0 is skipped. For example "#FF336699" gives a=255,
            // r=0x33=51, g=0x66=102, b=0x99=153. A shorter string makes Substring throw.
            byte a = (byte)Convert.ToUInt32(rgbColor.Substring(1, 2), 16);
            byte r = (byte)Convert.ToUInt32(rgbColor.Substring(3, 2), 16);
            byte g = (byte)Convert.ToUInt32(rgbColor.Substring(5, 2), 16);
            byte b = (byte)Convert.ToUInt32(rgbColor.Substring(7, 2), 16);
            c = Color.FromArgb(a, r, g, b);

            return c;
        }

        /// <summary>
        /// 컬러 값을 가져옵니다.
        /// </summary>
        /// <param name="colorName">colorName</param>
        /// <returns>컬러</returns>
        public static Color FromKnownColor(string colorName)
        {
            // The XAML parser turns the colour name into a SolidColorBrush on the Line's Fill, and
            // the brush's Color is read back.
            Line line =
                (Line)XamlReader.Load(
                    "<Line xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
                    "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" Fill=\"" + colorName + "\" />");
            return (Color)line.Fill.GetValue(SolidColorBrush.ColorProperty);
        }

        /// <summary>
        /// 파일의 경로에 있는 파일을 엽니다.
        /// </summary>
        /// <param name="filePath">파일의 경로</param>
        public async static void LaunchFile(string filePath)
        {
            // The app must have access to the path for the StorageFile to be obtained.
            var file = await StorageFile.GetFileFromPathAsync(filePath);
            if (file == null)
                return;

            await Launcher.LaunchFileAsync(file);
        }

        /// <summary>
        /// 페이지 이동
        /// </summary>
        /// <param name="NavigationType">이동할 페이지</param>
        /// <param name="navigationParameter">파라미터</param>
        /// <returns></returns>
        public static bool NavigationPage(Type navigationType, string navigationParameter)
        {
            // Assumes the window's root content is a Frame; otherwise frame is null and Navigate
            // throws NullReferenceException.
            Frame frame = Window.Current.Content as Frame;
            return frame.Navigate(navigationType, navigationParameter);
        }

        /// <summary>
        /// 로밍설정에 값 저장
        /// </summary>
        /// <param name="key">키</param>
        /// <param name="value">저장할 값</param>
        public static void SaveRoamingSetting(string key, object value)
        {
            // Roaming values sync across the user's devices, so the value must be a type that
            // application settings can store.
            Windows.Storage.ApplicationData.Current.RoamingSettings.Values[key] = value;
        }

        /// <summary>
        /// 로밍설정에 값 불러오기
        /// </summary>
        /// <param name="key">키</param>
        /// <returns>key에 해당하는 값</returns>
        public static object LoadRoamingSetting(string key)
        {
            return Windows.Storage.ApplicationData.Current.RoamingSettings.Values[key];
        }

        /// <summary>
        /// 다국어 메세지(Resource)
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetResString(string key)
        {
            string result = string.Empty;

            // Looks the key up under the "Resources" subtree of the main resource map, matched to
            // the current language.
            ResourceMap resourceMap = ResourceManager.Current.MainResourceMap.GetSubtree("Resources");
            var resource = resourceMap.GetValue(key);

            if (resource != null)
                result = resource.ValueAsString;
            
            return result;
        }

        /// <summary>
        /// Window 사이즈에 맞춰서 팝업을 엽니다.
        /// </summary>
        /// <param name="page">페이지</param>
        public static Popup OpenPopupFullSize(Type userControl)
        {
            
            // The size is taken once at the time of the call, and the popup is not resized when
            // the window changes later.
            Rect windowBounds = Window.Current.CoreWindow.Bounds;

            Popup popup = new Popup();

            // The type needs a parameterless constructor; a type that is not a UserControl yields
            // null, and the popup is never opened.
            UserControl obj = Activator.CreateInstance(userControl) as UserControl;

            if (obj == null)
                return null;

            obj.Width = windowBounds.Width;
            obj.Height = windowBounds.Height;

            popup.Child = obj;
            // The caller closes the popup by setting IsOpen to false on the returned instance.
            popup.IsOpen = true;

            return popup;
        }  


        /// <summary>
        /// UserControl을 팝업창 형태로 보여줍니다.
        /// </summary> 
        /// <param name="contentType"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public static Popup OpenPopupElement(Type contentType, FrameworkElement element)
        {
            Popup popup = new Popup();

            // Window 크기
            Rect windowBounds = Window.Current.CoreWindow.Bounds;

            // 팝업 형태로 보여줄 UserControl Instance 생성
            UserControl obj = Activator.CreateInstance(contentType) as UserControl;

            if (obj == null)
                return null;
            
            Rect elementRect = Functions.GetElementRect(element);

            // Opens 4 pixels below the element's bottom edge in window coordinates, e.g. Top 100
            // and Height 40 give an offset of 144; the horizontal offset stays 0 and the content
            // spans the full window width.
            popup.VerticalOffset = elementRect.Top + elementRect.Height + 4;

            // 사용자 정의 width를 UserControl에 설정
            obj.Width = windowBounds.Width;

            popup.Child = obj;
            // A tap outside the popup closes it.
            popup.IsLightDismissEnabled = true;
            popup.IsOpen = true;

            return popup;
        }

        /// <summary>
        /// 특정 Element의 좌표 값 알아옴
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static Rect GetElementRect(FrameworkElement element)
        {
            // A null target maps the element into the root visual's coordinates, so the origin
            // point becomes the element's top-left corner in the window.
            GeneralTransform buttonTransform = element.TransformToVisual(null);
            Point point = buttonTransform.TransformPoint(new Point());
            // Width and height come from the last layout pass, so an element that has not yet been
            // laid out gives a zero-size rectangle.
            return new Rect(point, new Size(element.ActualWidth, element.ActualHeight));
        }

        public static void InvokeIfRequiredAsync (SynchronizationContext context, SendOrPostCallback callback, object state)
        {
            // Always posts asynchronously, even when already on the context's thread; a null
            // context throws.
            context.Post(callback, state);
        }

        /// <summary>
        /// Shared context that callers store and later pass to InvokeIfRequiredAsync; it is null
        /// until set.
        /// </summary>
        public static SynchronizationContext BaseContext
        {
            get { return baseContext; }
            set { baseContext = value; }
        }
    }
}

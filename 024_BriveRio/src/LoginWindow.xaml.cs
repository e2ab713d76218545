using Microsoft.Web.WebView2.Core;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace BriveRio
{
    public partial class LoginWindow : Window
    {
        private const string VirtualHost = "app";

        public LoginWindow()
        {
            var title = "Configura Authentication Client";
            if (!string.IsNullOrEmpty(Globals.VersionId)) {
                title = title + " (" + Globals.VersionId + ")";
            }
            Title = title;

            var iconPath = Globals.IconUri;
            if (!string.IsNullOrEmpty(iconPath) && File.Exists(iconPath))
            {
                using var icon = new Icon(iconPath);
                var iconSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                iconSource.Freeze();
                Icon = iconSource;
            }
            
            InitializeComponent();
            SourceInitialized += LoginWindow_SourceInitialized;

            _ = System.Threading.Tasks.Task.Run(EmbeddedResourceManager.PrewarmResources);
            Loaded += OnLoaded;
        }

        private void LoginWindow_SourceInitialized(object? sender, EventArgs e)
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd == IntPtr.Zero)
            {
                return;
            }

            // 2 = DWMWCP_ROUND
            int preference = 2;
            try
            {
                NativeMethodsLoginWindow.DwmSetWindowAttribute(hwnd, 33, ref preference, Marshal.SizeOf<int>());
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }


        private async void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // initialize a separate user-data folder (avoids CAPI2 error and mirrors PkceClient’s multi-profile approach)
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var root = Path.Combine(appData, "Configura", "BriveRio");
            Directory.CreateDirectory(root);

            var userData = Path.Combine(root, "WebView2");
            Directory.CreateDirectory(userData);

            var env = await CoreWebView2Environment.CreateAsync(null, userData);
            await Browser.EnsureCoreWebView2Async(env);
            Browser.ZoomFactor = 1.0;
            Browser.CoreWebView2.Settings.IsZoomControlEnabled = false;
            Browser.DefaultBackgroundColor = Color.Transparent;

            var core = Browser.CoreWebView2;

            // Map https://app/* → Embedded resources (so we don’t need local hosting/folder)
            core.AddWebResourceRequestedFilter($"https://{VirtualHost}/*", CoreWebView2WebResourceContext.All);
            core.WebResourceRequested += Core_WebResourceRequested;

            // Handle messages from JavaScript (close button, drag bar, and open-auth)
            core.WebMessageReceived += Core_WebMessageReceived;
            // handle in-app navigation
            core.NewWindowRequested += Core_NewWindowRequested;

            // Navigate to our virtual host (now backed by embedded resources)
            core.Navigate($"https://{VirtualHost}/login-window.html?appName={Globals.LaunchApplicationName}");
            
            Globals.BringAppToFront();
            
        }

        // Handle messages from JS
        private async void Core_WebMessageReceived(object? sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            string message = e.WebMessageAsJson ?? string.Empty;

            // We resolve translations for all webview requests. JS decides how to use it.
            // Using PostWebMessageAsJson for the first request. It is implied that the js wants this data.
            // Translated resources shouldn't be too much and is used only once when the page is loaded, so this should be completely negligable performance wise.
            // Another option would be to have a specific message type for a translations request from JS and only reply to that.
            Browser.CoreWebView2.PostWebMessageAsJson(Globals.FetchTranslationsForHtml());

            // Any other steps that happens after the login page is ready goes here.
            if (message.Contains("\"type\":\"page-ready\""))
            {
                // Also fade out splash overlay
                try
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        Browser.Visibility = Visibility.Visible;

                        // Fade in the WebView2
                        var fadeBrowser = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(180));
                        Browser.BeginAnimation(OpacityProperty, fadeBrowser);

                        // Fade out the overlay
                        var fadeOut = new DoubleAnimation(1, 0, TimeSpan.FromMilliseconds(150));
                        fadeOut.Completed += (s, _) => { LoadingOverlay.Visibility = Visibility.Collapsed; };
                        LoadingOverlay.BeginAnimation(OpacityProperty, fadeOut);
                    });
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Exception occurred during page-ready");
                    Logger.Log(ex);
                }
            }
            else if (message.Contains("\"type\":\"drag-window\""))
            {
                try
                {
                    // Do drag operation on UI thread
                    this.Dispatcher.Invoke(() =>
                    {
                        var hwnd = new WindowInteropHelper(this).Handle;
                        NativeMethodsLoginWindow.ReleaseCapture();
                        NativeMethodsLoginWindow.SendMessage(hwnd, NativeMethodsLoginWindow.WM_NCLBUTTONDOWN, (IntPtr)NativeMethodsLoginWindow.HTCAPTION, IntPtr.Zero);
                    });
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Exception occurred during drag-window");
                    Logger.Log(ex);
                }
            }
            if (message.Contains("\"type\":\"close-window\""))
            {
                Logger.Log($"Requested to close Configura Authentication Client");
                try
                {
                    if (System.Windows.Application.Current is App appClose)
                    {
                        appClose.RequestShutdown();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Exception occurred during close-window");
                    Logger.Log(ex);
                }
            }
            else if (message.Contains("\"type\":\"open-auth\"") || message.Contains("\"type\":\"auth-signup\""))
            {
                var isSignup = message.Contains("\"type\":\"auth-signup\"");
                await Globals.OpenAuth(Browser.CoreWebView2, isSignup);
            }
        }

        // Serve embedded resources for https://app/*
        private void Core_WebResourceRequested(object? sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            // Handling messages through WebResourceRequested is a bit ugly, 
            // but it's the cleanest and fastest, as it sends the data in one go, receives it in one go directly from the js, no need for js callbacks or message IDs,
            // and there's no ugly polling loops or async function calls to js.
            var uri = new Uri(e.Request.Uri);
            var item = EmbeddedResourceManager.tryGetResource(uri.AbsolutePath.TrimStart('/'));
            
            if (item is null)
                return;

            byte[] bytes = item.Item1;
            string contentType = item.Item2;

            // Nothing retrieved
            if (bytes is null || bytes.Length == 0 || string.IsNullOrEmpty(contentType))
                return;

            // Create a response directly from retrieved data.
            var ms = new MemoryStream(bytes, writable: false);
            var response = Browser.CoreWebView2.Environment.CreateWebResourceResponse(
                ms, 200, "OK",
                $"Content-Type: {contentType}");

            e.Response = response;
        }

        private void Core_NewWindowRequested(object? sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // Open external links in default browser
            var uri = e.Uri;
            if (!string.IsNullOrEmpty(uri))
            {
                e.Handled = true;
                if (Uri.TryCreate(uri, UriKind.Absolute, out var target)
                    && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(new ProcessStartInfo(target.AbsoluteUri) { UseShellExecute = true });
                }
                else
                {
                    Logger.LogError("Ignored new window request for unsupported link.");
                }
            }
        }
    }

    class NativeMethodsLoginWindow
    {
        // see https://blogs.msdn.microsoft.com/wpfsdk/2008/09/05/custom-window-chrome-the-net-4-0-way/
        internal const int WM_NCLBUTTONDOWN = 0xA1;
        internal const int HTCAPTION = 0x2;

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);
    }
}

/*
 * Acts as the OIDC client's browser: it listens on a loopback HTTP port, opens the authorization
 * URL in the default browser and waits for the redirect back to that port. The first request that
 * carries a query string is kept as the redirect URL returned to the OIDC client, and an error
 * parameter in it switches the callback page to the error version. The listener keeps serving the
 * callback page, its embedded assets and a generated translations JSON until the page requests
 * /redirect-page-loaded or the token is cancelled. Then it stops.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Duende.IdentityModel.OidcClient.Browser;

namespace BriveRio
{
    /// <summary>
    /// Launches the system browser and captures the OIDC callback via a localhost HttpListener.
    /// Serves static HTML callback pages embedded as resources.
    /// </summary>
    public class SystemBrowser : IBrowser
    {
        private readonly int _port;

        /// <summary>
        /// HttpListener requires prefixes that end in a slash, which the trailing / provides.
        /// </summary>
        public string RedirectUri => $"{Constants.LoopbackAddress}:{_port}/";

        public SystemBrowser(int port)
        {
            _port = port;
        }

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            HttpListener listener;
            try
            {
                listener = new HttpListener();
                listener.Prefixes.Add(RedirectUri);
                listener.Start();
            }
            catch (Exception ex)
            {
                // If the prefix cannot be claimed, for example because the port is in use, this
                // returns before any browser is opened.
                return new BrowserResult { ResultType = BrowserResultType.UnknownError, Error = "Could not start local listener: " + ex.Message };
            }

            try
            {
                // UseShellExecute lets the operating system open the URL in the default browser
                // instead of treating it as an executable.
                Process.Start(new ProcessStartInfo { FileName = options.StartUrl, UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Stopped here because the finally block below only covers the later try.
                listener.Stop();
                return new BrowserResult { ResultType = BrowserResultType.UnknownError, Error = "Could not open browser: " + ex.Message };
            }

            string? redirectUrl = null;
            bool assetsLoaded = false;
            bool hasError = false;
            try
            {
                while (!cancellationToken.IsCancellationRequested && !assetsLoaded)
                {
                    var contextTask = listener.GetContextAsync();
                    // Task.Delay(Infinite, token) only completes when the token is cancelled, so
                    // WhenAny returns either the next request or the cancellation. A pending
                    // GetContextAsync is then abandoned, and the listener is stopped in finally.
                    var completed = await Task.WhenAny(contextTask, Task.Delay(Timeout.Infinite, cancellationToken));
                    if (completed != contextTask)
                    {
                        break;
                    }

                    var context = await contextTask;
                    var request = context.Request;

                    // Only the first request with a query is captured, so later asset requests
                    // cannot replace it. A query such as ?code=...&state=... is kept whole for the
                    // OIDC client to parse.
                    if (redirectUrl == null && !string.IsNullOrEmpty(request.Url!.Query))
                    {
                        redirectUrl = request.Url.ToString();
                        var queryParam = System.Web.HttpUtility.ParseQueryString(request.Url.Query);
                        if (!string.IsNullOrEmpty(queryParam["error"]))
                        {
                            // This also affects the current request, which is served below with
                            // the error page.
                            hasError = true;
                        }
                    }

                    // The served page calls this path once it has loaded, so the loop ends only
                    // after the page and its assets were delivered. The 204 response has no body.
                    if (request.Url.AbsolutePath.Equals("/redirect-page-loaded", StringComparison.OrdinalIgnoreCase))
                    {
                        context.Response.StatusCode = 204;
                        context.Response.OutputStream.Close();
                        assetsLoaded = true;
                    }
                    else
                    {
                        await HandleHttpRequestAsync(context, hasError);
                    }
                }

                // Timeout is reported only when no redirect arrived. A redirect followed by
                // cancellation before the page-loaded call still counts as success.
                if (redirectUrl == null && cancellationToken.IsCancellationRequested)
                {
                    return new BrowserResult { ResultType = BrowserResultType.Timeout, Error = "Login was cancelled or timed out." };
                }

                // Response is null if the page-loaded call arrives without any earlier request
                // carrying a query.
                return new BrowserResult { ResultType = BrowserResultType.Success, Response = redirectUrl };
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return new BrowserResult { ResultType = BrowserResultType.UnknownError, Error = ex.Message };
            }
            finally
            {
                // Runs on every exit from the try, including the returns above.
                listener.Stop();
            }
        }

        /// <summary>
        /// Serves the callback handling pages.
        /// </summary>
        private static async Task HandleHttpRequestAsync(HttpListenerContext context, bool hasError)
        {
            var request = context.Request;
            var response = context.Response;
            // Leading slashes are dropped, so /callback becomes callback and /app.css becomes
            // app.css for the lookups below.
            string path = request.Url!.AbsolutePath.TrimStart('/');

            async Task NotFoundResponseAsync()
            {
                response.StatusCode = 404;
                byte[] notFound = System.Text.Encoding.UTF8.GetBytes("Not found");
                await response.OutputStream.WriteAsync(notFound, 0, notFound.Length);
                response.OutputStream.Close();
                // Logs the path after mapping, so a missing callback page shows up under its HTML
                // file name.
                Logger.LogError("Failed to load path=" + path);
            }

            // The callback path is matched case-insensitively and mapped to one of two embedded
            // pages, which then go through the resource lookup below. translations.json must match
            // exactly.
            if (string.Equals(path, "callback", StringComparison.OrdinalIgnoreCase))
            {
                if (hasError)
                {
                    path = "error-webpage.html";
                }
                else
                {
                    path = "success-webpage.html";
                }
            }
            else if (path == "translations.json")
            {
                // 1. Fetch the translations for dynamic injection
                string translationJson = Globals.FetchTranslationsForHtml();
                byte[] data = System.Text.Encoding.UTF8.GetBytes(translationJson);

                // 2. Serve the translations.json file
                response.StatusCode = 200;
                response.ContentType = "application/json";
                // Setting the length before writing sends a fixed-length response rather than a
                // chunked one.
                response.ContentLength64 = data.Length;
                await response.OutputStream.WriteAsync(data, 0, data.Length);
                response.OutputStream.Close();
                return;
            }

            // Check if the file was embedded in the executable as a resource.
            Tuple<byte[], string>? fileData = EmbeddedResourceManager.tryGetResource(path);
            if (fileData == null)
            {
                await NotFoundResponseAsync();
                return;
            }

            byte[] fileBytes = fileData.Item1;
            string mimeType = fileData.Item2;
            // A resource with no bytes or no MIME type is treated as absent.
            if (fileBytes == null || fileBytes.Length == 0 || string.IsNullOrEmpty(mimeType))
            {
                await NotFoundResponseAsync();
                return;
            }

            response.StatusCode = 200;
            response.ContentType = mimeType;
            response.ContentLength64 = fileBytes.Length;
            await response.OutputStream.WriteAsync(fileBytes, 0, fileBytes.Length);
            response.OutputStream.Close();
        }
    }
}

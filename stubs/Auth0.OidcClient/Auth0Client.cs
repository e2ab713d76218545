// Stand-in for Auth0.OidcClient.WPF's Auth0Client (the package is not served by NuGet).
// It does the sign-in through the served Duende OIDC client against https://<Domain>/,
// with the browser, redirect address and back-channel handler given in the options.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Duende.IdentityModel.Client;
using Duende.IdentityModel.OidcClient;
using Duende.IdentityModel.OidcClient.Browser;
using Duende.IdentityModel.OidcClient.Results;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public string Scope { get; set; } = "openid profile email";
        public string RedirectUri { get; set; }
        public IBrowser Browser { get; set; }
        public HttpMessageHandler BackchannelHandler { get; set; }
    }

    public class Auth0Client
    {
        private readonly Duende.IdentityModel.OidcClient.OidcClient _oidc;

        public Auth0Client(Auth0ClientOptions options)
        {
            var oidcOptions = new OidcClientOptions
            {
                Authority = $"https://{options.Domain}",
                ClientId = options.ClientId,
                Scope = options.Scope,
                RedirectUri = options.RedirectUri,
                PostLogoutRedirectUri = options.RedirectUri,
                Browser = options.Browser,
                LoadProfile = false,
            };
            if (options.BackchannelHandler != null)
                oidcOptions.BackchannelHandler = options.BackchannelHandler;
            _oidc = new Duende.IdentityModel.OidcClient.OidcClient(oidcOptions);
        }

        public Task<LoginResult> LoginAsync(object extraParameters = null, CancellationToken cancellationToken = default)
        {
            var request = new LoginRequest();
            if (extraParameters is IDictionary<string, string> dict)
                request.FrontChannelExtraParameters = Parameters.FromObject(dict);
            return _oidc.LoginAsync(request, cancellationToken);
        }

        public Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken, IDictionary<string, string> extraParameters = null, CancellationToken cancellationToken = default)
        {
            var parameters = extraParameters == null ? null : Parameters.FromObject(extraParameters);
            return _oidc.RefreshTokenAsync(refreshToken, parameters, cancellationToken: cancellationToken);
        }
    }
}

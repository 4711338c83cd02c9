using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Api.Intranet.Client.Settings;
using Duende.AccessTokenManagement;

namespace Api.Intranet.Client.Handler;

/// <summary>
/// Setzt auf jeder Anfrage an die Intranet-API den Authorization-Header: ein Bearer-Token des
/// OAuth-Clients "Intranet", wenn die Client-Credentials konfiguriert sind, sonst den API-Key.
/// </summary>
public class ApiIntranetAuthorizationMessageHandler : DelegatingHandler
{
    private readonly AuthSettings _authSettings;
    private readonly IClientCredentialsTokenManager _tokenManager;

    /// <summary>
    /// Erzeugt den Handler; der Token-Manager ist nur bei OAuth registriert und fehlt sonst.
    /// </summary>
    public ApiIntranetAuthorizationMessageHandler(AuthSettings authSettings,
        IClientCredentialsTokenManager tokenManager = null)
    {
        _authSettings = authSettings;
        _tokenManager = tokenManager;
    }

    /// <inheritdoc />
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(_authSettings.ClientId))
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("ApiKey", _authSettings.ApiKey);
        }
        else
        {
            // Der Token-Manager holt das Token beim Token-Endpunkt und hält es bis kurz vor Ablauf im Cache.
            var token = await _tokenManager
                .GetAccessTokenAsync(ClientCredentialsClientName.Parse("Intranet"), ct: cancellationToken)
                .GetToken();
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken.ToString());
        }

        return await base.SendAsync(request, cancellationToken);
    }
}

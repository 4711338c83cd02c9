namespace Api.Intranet.Client.Settings;

/// <summary>
/// Zugangsdaten für die Intranet-API: API-Key oder OAuth-Client-Credentials.
/// </summary>
public class AuthSettings
{
    /// <summary>API-Key (Intranet:Auth:ApiKey).</summary>
    public string ApiKey { get; set; }

    /// <summary>OAuth-Client-Id (Intranet:AuthSettings:ClientId).</summary>
    public string ClientId { get; set; }

    /// <summary>OAuth-Client-Secret (Intranet:AuthSettings:ClientSecret).</summary>
    public string ClientSecret { get; set; }

    /// <summary>Angefragte OAuth-Scopes, durch Leerzeichen getrennt (Intranet:AuthSettings:Scopes).</summary>
    public string Scopes { get; set; }

    /// <summary>Absolute URL des Token-Endpunkts (Intranet:AuthSettings:TokenEndpoint).</summary>
    public string TokenEndpoint { get; set; }
}

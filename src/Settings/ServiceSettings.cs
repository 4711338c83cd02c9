namespace Api.Intranet.Client.Settings;

/// <summary>
/// Adresse und Anwendungsname für die Intranet-API.
/// </summary>
public class ServiceSettings
{
    /// <summary>Absolute Basisadresse der Intranet-API (Intranet:ServiceSettings:ServiceUrl).</summary>
    public string ServiceUrl { get; set; }

    /// <summary>Name der aufrufenden Anwendung (Intranet:ServiceSettings:AppName).</summary>
    public string AppName { get; set; }
}

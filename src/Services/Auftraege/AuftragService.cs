using System.Net.Http;

namespace Api.Intranet.Client.Services.Auftraege;

/// <summary>Typisierter Client der Intranet-API für Aufträge.</summary>
public interface IAuftragService
{
}

/// <summary>Implementierung von <see cref="IAuftragService"/> über den HttpClient der HttpClientFactory.</summary>
public class AuftragService : IAuftragService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public AuftragService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

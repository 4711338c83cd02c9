using System.Net.Http;

namespace Api.Intranet.Client.Services.CncAuftrag;

/// <summary>Typisierter Client der Intranet-API für CNC-Aufträge.</summary>
public interface ICncAuftragService
{
}

/// <summary>Implementierung von <see cref="ICncAuftragService"/> über den HttpClient der HttpClientFactory.</summary>
public class CncAuftragService : ICncAuftragService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public CncAuftragService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

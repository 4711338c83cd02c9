using System.Net.Http;

namespace Api.Intranet.Client.Services.Umsatz;

/// <summary>Typisierter Client der Intranet-API für Kundenumsätze.</summary>
public interface IKundenUmsatzService
{
}

/// <summary>Implementierung von <see cref="IKundenUmsatzService"/> über den HttpClient der HttpClientFactory.</summary>
public class KundenUmsatzService : IKundenUmsatzService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public KundenUmsatzService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

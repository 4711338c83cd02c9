using System.Net.Http;

namespace Api.Intranet.Client.Services.Statistik;

/// <summary>Typisierter Client der Intranet-API für AFS-Statistik.</summary>
public interface IAfsStatistikService
{
}

/// <summary>Implementierung von <see cref="IAfsStatistikService"/> über den HttpClient der HttpClientFactory.</summary>
public class AfsStatistikService : IAfsStatistikService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public AfsStatistikService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.Statistik;

/// <summary>Typisierter Client der Intranet-API für Statistik.</summary>
public interface IStatistikService
{
}

/// <summary>Implementierung von <see cref="IStatistikService"/> über den HttpClient der HttpClientFactory.</summary>
public class StatistikService : IStatistikService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public StatistikService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.EdelmetallEntwicklung;

/// <summary>Typisierter Client der Intranet-API für Edelmetall-Entwicklung.</summary>
public interface IEdelmetallEntwicklungsService
{
}

/// <summary>Implementierung von <see cref="IEdelmetallEntwicklungsService"/> über den HttpClient der HttpClientFactory.</summary>
public class EdelmetallEntwicklungsService : IEdelmetallEntwicklungsService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public EdelmetallEntwicklungsService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.Kollektionen;

/// <summary>Typisierter Client der Intranet-API für Kollektionen.</summary>
public interface IKollektionsService
{
}

/// <summary>Implementierung von <see cref="IKollektionsService"/> über den HttpClient der HttpClientFactory.</summary>
public class KollektionsService : IKollektionsService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public KollektionsService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

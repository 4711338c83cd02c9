using System.Net.Http;

namespace Api.Intranet.Client.Services.Artikel;

/// <summary>Typisierter Client der Intranet-API für Artikel.</summary>
public interface IArtikelService
{
}

/// <summary>Implementierung von <see cref="IArtikelService"/> über den HttpClient der HttpClientFactory.</summary>
public class ArtikelService : IArtikelService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public ArtikelService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.Artikelgruppen;

/// <summary>Typisierter Client der Intranet-API für Artikelgruppen.</summary>
public interface IArtikelgruppenService
{
}

/// <summary>Implementierung von <see cref="IArtikelgruppenService"/> über den HttpClient der HttpClientFactory.</summary>
public class ArtikelgruppenService : IArtikelgruppenService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public ArtikelgruppenService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.GeoData;

/// <summary>Typisierter Client der Intranet-API für Geo-Informationen.</summary>
public interface IGeoInfoService
{
}

/// <summary>Implementierung von <see cref="IGeoInfoService"/> über den HttpClient der HttpClientFactory.</summary>
public class GeoInfoService : IGeoInfoService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public GeoInfoService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

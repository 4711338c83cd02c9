using System.Net.Http;

namespace Api.Intranet.Client.Services.Auswahlen;

/// <summary>Typisierter Client der Intranet-API für Auswahlen.</summary>
public interface IAuswahlService
{
}

/// <summary>Implementierung von <see cref="IAuswahlService"/> über den HttpClient der HttpClientFactory.</summary>
public class AuswahlService : IAuswahlService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public AuswahlService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

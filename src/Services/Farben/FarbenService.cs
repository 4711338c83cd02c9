using System.Net.Http;

namespace Api.Intranet.Client.Services.Farben;

/// <summary>Typisierter Client der Intranet-API für Farben.</summary>
public interface IFarbenService
{
}

/// <summary>Implementierung von <see cref="IFarbenService"/> über den HttpClient der HttpClientFactory.</summary>
public class FarbenService : IFarbenService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public FarbenService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

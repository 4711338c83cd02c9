using System.Net.Http;

namespace Api.Intranet.Client.Services.Versand;

/// <summary>Typisierter Client der Intranet-API für Versandadressen.</summary>
public interface IVersandAdressenService
{
}

/// <summary>Implementierung von <see cref="IVersandAdressenService"/> über den HttpClient der HttpClientFactory.</summary>
public class VersandAdressenService : IVersandAdressenService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public VersandAdressenService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.Versand;

/// <summary>Typisierter Client der Intranet-API für UPS-Versand.</summary>
public interface IVersandServiceUps
{
}

/// <summary>Implementierung von <see cref="IVersandServiceUps"/> über den HttpClient der HttpClientFactory.</summary>
public class VersandServiceUps : IVersandServiceUps
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public VersandServiceUps(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

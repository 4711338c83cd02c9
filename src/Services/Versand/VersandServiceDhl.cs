using System.Net.Http;

namespace Api.Intranet.Client.Services.Versand;

/// <summary>Typisierter Client der Intranet-API für DHL-Versand.</summary>
public interface IVersandServiceDhl
{
}

/// <summary>Implementierung von <see cref="IVersandServiceDhl"/> über den HttpClient der HttpClientFactory.</summary>
public class VersandServiceDhl : IVersandServiceDhl
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public VersandServiceDhl(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.Versand;

/// <summary>Typisierter Client der Intranet-API für FedEx-Versand.</summary>
public interface IVersandServiceFedEx
{
}

/// <summary>Implementierung von <see cref="IVersandServiceFedEx"/> über den HttpClient der HttpClientFactory.</summary>
public class VersandServiceFedex : IVersandServiceFedEx
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public VersandServiceFedex(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

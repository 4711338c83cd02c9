using System.Net.Http;

namespace Api.Intranet.Client.Services.Portal;

/// <summary>Typisierter Client der Intranet-API für Portal.</summary>
public interface IPortalService
{
}

/// <summary>Implementierung von <see cref="IPortalService"/> über den HttpClient der HttpClientFactory.</summary>
public class PortalService : IPortalService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public PortalService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.Usysteme;

/// <summary>Typisierter Client der Intranet-API für U-Systeme.</summary>
public interface IUsystemService
{
}

/// <summary>Implementierung von <see cref="IUsystemService"/> über den HttpClient der HttpClientFactory.</summary>
public class UsystemService : IUsystemService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public UsystemService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

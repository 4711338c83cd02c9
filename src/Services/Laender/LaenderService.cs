using System.Net.Http;

namespace Api.Intranet.Client.Services.Laender;

/// <summary>Typisierter Client der Intranet-API für Länder.</summary>
public interface ILaenderService
{
}

/// <summary>Implementierung von <see cref="ILaenderService"/> über den HttpClient der HttpClientFactory.</summary>
public class LaenderService : ILaenderService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public LaenderService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

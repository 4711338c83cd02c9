using System.Net.Http;

namespace Api.Intranet.Client.Services.Debitoren;

/// <summary>Typisierter Client der Intranet-API für Debitoren.</summary>
public interface IDebitorService
{
}

/// <summary>Implementierung von <see cref="IDebitorService"/> über den HttpClient der HttpClientFactory.</summary>
public class DebitorService : IDebitorService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public DebitorService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

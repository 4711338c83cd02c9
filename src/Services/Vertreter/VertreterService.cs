using System.Net.Http;

namespace Api.Intranet.Client.Services.Vertreter;

/// <summary>Typisierter Client der Intranet-API für Vertreter.</summary>
public interface IVertreterService
{
}

/// <summary>Implementierung von <see cref="IVertreterService"/> über den HttpClient der HttpClientFactory.</summary>
public class VertreterService : IVertreterService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public VertreterService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

using System.Net.Http;

namespace Api.Intranet.Client.Services.Milelor;

/// <summary>Typisierter Client der Intranet-API für Milelor-Profile.</summary>
public interface IMilelorProfileService
{
}

/// <summary>Implementierung von <see cref="IMilelorProfileService"/> über den HttpClient der HttpClientFactory.</summary>
public class MilelorProfileService : IMilelorProfileService
{
    private readonly HttpClient _httpClient;

    /// <summary>Übernimmt den HttpClient, den die HttpClientFactory für diesen Service erzeugt.</summary>
    public MilelorProfileService(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
}

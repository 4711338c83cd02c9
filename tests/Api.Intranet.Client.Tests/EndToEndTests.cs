using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Api.Intranet.Client.Extensions;
using Api.Intranet.Client.Settings;
using IntranetApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Api.Intranet.Client.Tests;

/// <summary>Runs the registered clients against the stand-in Intranet API, started in-process.</summary>
public class EndToEndTests : IAsyncLifetime
{
    private const string ApiKey = "test-api-key";
    private WebApplication _stub;

    public async Task InitializeAsync()
    {
        _stub = IntranetApiStub.Build([
            "--urls", "http://127.0.0.1:0", "--ApiKey", ApiKey,
            "--ClientId", "test-client", "--ClientSecret", "test-secret",
        ]);
        await _stub.StartAsync();
    }

    public async Task DisposeAsync() => await _stub.DisposeAsync();

    private ServiceCollection Register(AuthSettings auth)
    {
        var services = new ServiceCollection();
        services.RegisterIntranetApiClient(new ServiceSettings { ServiceUrl = _stub.Urls.Single() + "/" }, auth);
        return services;
    }

    private static async Task<(HttpStatusCode Status, JsonElement Body)> Get(ServiceCollection services, string client)
    {
        using var provider = services.BuildServiceProvider();
        using var response = await provider.GetRequiredService<IHttpClientFactory>().CreateClient(client)
            .GetAsync("api/debitoren/4711");
        var body = response.IsSuccessStatusCode ? await response.Content.ReadFromJsonAsync<JsonElement>() : default;
        return (response.StatusCode, body);
    }

    [Fact]
    public async Task Api_key_is_sent_and_checked()
    {
        var (status, body) = await Get(Register(new AuthSettings { ApiKey = ApiKey }), "debitor_service");

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Equal("ApiKey", body.GetProperty("scheme").GetString());
        Assert.Equal("Api.Intranet.Client", body.GetProperty("userAgent").GetString());
        Assert.Equal(HttpStatusCode.Unauthorized,
            (await Get(Register(new AuthSettings { ApiKey = "wrong" }), "debitor_service")).Status);
    }

    [Fact]
    public async Task OAuth_wins_over_the_api_key_and_its_token_is_reused()
    {
        var services = Register(new AuthSettings
        {
            ApiKey = ApiKey,
            TokenEndpoint = _stub.Urls.Single() + "/connect/token",
            ClientId = "test-client",
            ClientSecret = "test-secret",
            Scopes = "intranet",
        });
        using var provider = services.BuildServiceProvider();
        var factory = provider.GetRequiredService<IHttpClientFactory>();

        for (var i = 0; i < 2; i++)
        {
            var body = await factory.CreateClient("artikel_service").GetFromJsonAsync<JsonElement>("api/artikel");
            Assert.Equal("Bearer", body.GetProperty("scheme").GetString());
        }

        Assert.Single(_stub.Services.GetRequiredService<IssuedTokens>());
    }

    [Theory]
    [InlineData("artikel_service", HttpStatusCode.OK, 2)]
    [InlineData("versand_dhl_service", HttpStatusCode.ServiceUnavailable, 1)]
    public async Task Resilience_retries_except_for_versand(string client, HttpStatusCode expected, int attempts)
    {
        var services = Register(new AuthSettings { ApiKey = ApiKey });
        var counter = new FirstAttemptFails();
        services.AddHttpClient(client).AddHttpMessageHandler(() => counter);

        Assert.Equal(expected, (await Get(services, client)).Status);
        Assert.Equal(attempts, counter.Attempts);
    }

    /// <summary>Answers the first attempt with 503 and passes every later one to the stub.</summary>
    private sealed class FirstAttemptFails : DelegatingHandler
    {
        public int Attempts;

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct) =>
            Interlocked.Increment(ref Attempts) == 1
                ? Task.FromResult(new HttpResponseMessage(HttpStatusCode.ServiceUnavailable))
                : base.SendAsync(request, ct);
    }
}

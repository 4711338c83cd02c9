using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Api.Intranet.Client.Extensions;
using Api.Intranet.Client.Settings;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace Api.Intranet.Client.Tests;

public class RegistrationTests
{
    private const string ServiceUrl = "http://intranet.test/";

    private static ServiceProvider Register(Dictionary<string, string> values)
    {
        var cfg = new ConfigurationBuilder().AddInMemoryCollection(values).Build();
        return new ServiceCollection().RegisterIntranetApiClient(cfg).BuildServiceProvider();
    }

    [Fact]
    public void Configuration_with_api_key_registers_all_typed_and_named_clients()
    {
        using var provider = Register(new()
        {
            ["Intranet:ServiceSettings:ServiceUrl"] = ServiceUrl,
            ["Intranet:Auth:ApiKey"] = "key",
        });

        var types = typeof(AuthSettings).Assembly.GetTypes()
            .Where(t => t.Namespace?.StartsWith("Api.Intranet.Client.Services.") == true).ToList();
        var interfaces = types.Where(t => t.IsInterface).ToList();
        Assert.Equal(22, interfaces.Count);
        foreach (var serviceInterface in interfaces)
        {
            var implementation = types.Single(t => t.IsClass && serviceInterface.IsAssignableFrom(t));
            Assert.IsType(implementation, provider.GetRequiredService(serviceInterface));
        }

        var factory = provider.GetRequiredService<IHttpClientFactory>();
        var debitor = factory.CreateClient("debitor_service");
        Assert.Equal(new Uri(ServiceUrl), debitor.BaseAddress);
        Assert.Equal("Api.Intranet.Client", debitor.DefaultRequestHeaders.UserAgent.ToString());
        Assert.Equal(TimeSpan.FromMinutes(10), factory.CreateClient("afs_service").Timeout);
    }

    [Fact]
    public void Startup_checks_reject_missing_or_incomplete_credentials()
    {
        var blank = Assert.Throws<ArgumentException>(() => Register(new()
        {
            ["Intranet:ServiceSettings:ServiceUrl"] = ServiceUrl,
        }));
        Assert.Equal("authOptions", blank.ParamName);

        var halfOAuth = Assert.ThrowsAny<ArgumentException>(() => Register(new()
        {
            ["Intranet:Auth:ApiKey"] = "key",
            ["Intranet:AuthSettings:TokenEndpoint"] = "http://intranet.test/connect/token",
            ["Intranet:AuthSettings:ClientId"] = "client",
            ["Intranet:AuthSettings:Scopes"] = "intranet",
        }));
        Assert.Equal(nameof(AuthSettings.ClientSecret), halfOAuth.ParamName);

        Assert.Throws<UriFormatException>(() => new ServiceCollection().RegisterIntranetApiClient(
            new ServiceSettings { ServiceUrl = ServiceUrl },
            new AuthSettings
            {
                TokenEndpoint = "connect/token", ClientId = "client", ClientSecret = "secret", Scopes = "intranet",
            }));
    }

    [Fact]
    public void Distributed_cache_of_the_host_stays_the_only_one()
    {
        var services = new ServiceCollection();
        var hostCache = new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions()));
        services.AddSingleton<IDistributedCache>(hostCache);

        services.RegisterIntranetApiClient(new ServiceSettings { ServiceUrl = ServiceUrl },
            new AuthSettings { ApiKey = "key" });

        Assert.Single(services, d => d.ServiceType == typeof(IDistributedCache));
        using var provider = services.BuildServiceProvider();
        Assert.Same(hostCache, provider.GetRequiredService<IDistributedCache>());
    }
}

/*
 * Registers the intranet API's typed HTTP clients in dependency injection and sets up how they
 * authenticate. The IConfiguration overload reads the settings and passes them to the main
 * overload. The main overload first checks the auth settings: an API key, a complete set of OAuth
 * client-credentials values, or both are accepted. It then adds a fallback distributed cache, the
 * authorization handler, the optional token client, and a global timeout. Finally it registers one
 * typed client per service, each with the shared base URL, User-Agent, authorization handler and
 * its own SocketsHttpHandler, and with the standard, a no-retry or no resilience pipeline.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Api.Intranet.Client.Handler;
using Api.Intranet.Client.Services.Artikel;
using Api.Intranet.Client.Services.Artikelgruppen;
using Api.Intranet.Client.Services.Auftraege;
using Api.Intranet.Client.Services.Auswahlen;
using Api.Intranet.Client.Services.CncAuftrag;
using Api.Intranet.Client.Services.Debitoren;
using Api.Intranet.Client.Services.EdelmetallEntwicklung;
using Api.Intranet.Client.Services.Farben;
using Api.Intranet.Client.Services.GeoData;
using Api.Intranet.Client.Services.Kollektionen;
using Api.Intranet.Client.Services.Laender;
using Api.Intranet.Client.Services.Portal;
using Api.Intranet.Client.Services.Milelor;
using Api.Intranet.Client.Services.Statistik;
using Api.Intranet.Client.Services.Umsatz;
using Api.Intranet.Client.Services.Usysteme;
using Api.Intranet.Client.Services.Vertreter;
using Api.Intranet.Client.Services.Versand;
using Api.Intranet.Client.Settings;
using Duende.AccessTokenManagement;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Http.Resilience;

namespace Api.Intranet.Client.Extensions;

/// <summary>
/// Holds only extension methods on IServiceCollection, so a host wires the whole client with a
/// single call during startup, before the service provider is built.
/// </summary>
public static class ServiceExtensions
{
    /// <summary>Basiswert in Minuten für die Lebensdauer gepoolter Verbindungen.</summary>
    private const int PoolConnectionLifetime = 5;

    /// <summary>
    /// Registriert alle Intranet-API-Clients (explizite Registrierung).
    /// </summary>
    public static IServiceCollection RegisterIntranetApiClient(this IServiceCollection services,
        ServiceSettings serviceOptions, AuthSettings authOptions)
    {
        // Falls noch kein IDistributedCache registriert wurde, wird ein In-Memory-Cache hinzugefügt.
        if (services.All(x => x.ServiceType != typeof(Microsoft.Extensions.Caching.Distributed.IDistributedCache)))
        {
            // The check compares ServiceType only and sees just the registrations made before this
            // call, so a host that wants its own cache should register it before calling this
            // method.
            services.AddDistributedMemoryCache();
        }

        // Transient because AddHttpMessageHandler resolves a fresh instance for every handler
        // pipeline the factory builds, and a delegating handler instance must not be shared
        // between pipelines.
        services.AddTransient<ApiIntranetAuthorizationMessageHandler>();
        // Registers the passed instance itself, so every consumer that resolves AuthSettings gets
        // this same object.
        services.AddSingleton(authOptions);

        // Any single non-blank OAuth field switches OAuth on; the block below then demands all
        // four. For example, setting only ClientId gives useOAuth = true and then an
        // ArgumentException naming TokenEndpoint, rather than silently falling back to the API
        // key.
        var useOAuth = !string.IsNullOrWhiteSpace(authOptions.TokenEndpoint)
                       || !string.IsNullOrWhiteSpace(authOptions.ClientId)
                       || !string.IsNullOrWhiteSpace(authOptions.ClientSecret)
                       || !string.IsNullOrWhiteSpace(authOptions.Scopes);

        // Mindestens eins von API-Key oder kompletter OAuth-Konfiguration muss vorhanden sein,
        // sonst würden alle Intranet-Calls ohne Authorization-Header laufen und die API mit 401 quittieren.
        if (string.IsNullOrWhiteSpace(authOptions.ApiKey) && !useOAuth)
        {
            // Thrown at registration time, so a missing configuration stops startup instead of
            // surfacing later at the first request.
            throw new ArgumentException(
                "Weder ApiKey (Intranet:Auth:ApiKey) noch OAuth-Client-Credentials (Intranet:AuthSettings:*) konfiguriert.",
                nameof(authOptions));
        }

        if (useOAuth)
        {
            // The four checks run in this order and stop at the first blank value, so the
            // exception names only the first missing field.
            ArgumentException.ThrowIfNullOrWhiteSpace(authOptions.TokenEndpoint, nameof(authOptions.TokenEndpoint));
            ArgumentException.ThrowIfNullOrWhiteSpace(authOptions.ClientId, nameof(authOptions.ClientId));
            ArgumentException.ThrowIfNullOrWhiteSpace(authOptions.ClientSecret, nameof(authOptions.ClientSecret));
            ArgumentException.ThrowIfNullOrWhiteSpace(authOptions.Scopes, nameof(authOptions.Scopes));

            // The Uri constructor throws here if the configured endpoint is not a parseable
            // absolute URI, again during registration.
            var tokenEndpoint = new Uri(authOptions.TokenEndpoint);

            // Registers the token client under the name "Intranet"; any code that asks the token
            // management for a token must use exactly this string.
            services.AddClientCredentialsTokenManagement()
                .AddClient("Intranet", client =>
                {
                    client.TokenEndpoint = tokenEndpoint;
                    // The values are converted to the library's typed wrappers here, inside the
                    // configure delegate, so they are converted when the options are built rather
                    // than when this method runs.
                    client.ClientId = ClientId.Parse(authOptions.ClientId);
                    client.ClientSecret = ClientSecret.Parse(authOptions.ClientSecret);
                    client.Scope = Scope.Parse(authOptions.Scopes);
                });
        }

        // Globales Standard-Timeout für jeden HttpClient. Greift nur falls der einzelne Service
        // nicht bereits ein eigenes Timeout auf dem HttpClient gesetzt hat.
        services.ConfigureAll<HttpClientFactoryOptions>(options =>
        {
            // Options configurations run in registration order, and every AddHttpClient below
            // appends its own action after this one. The per-client Timeout assignments therefore
            // run later and win; clients without one, such as agr_service, keep 180 seconds.
            // Moving this block below the registrations would let 180 seconds overwrite them.
            options.HttpClientActions.Add(client =>
            {
                client.Timeout = TimeSpan.FromSeconds(180);
            });
        });

        // Each call registers a typed client: the implementation is created with a new HttpClient
        // from the named configuration "debitor_service". The names must stay unique, or two
        // registrations would share one set of options.
        services.AddHttpClient<IDebitorService, DebitorService>(
            "debitor_service",
            (serviceProvider, httpClient) =>
            {
                // The HttpClient is created fresh for each typed client instance, so adding the
                // header here does not accumulate duplicate values across resolutions.
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                // Overrides the global 180 seconds because this action runs after the ConfigureAll
                // action.
                httpClient.Timeout = TimeSpan.FromMinutes(10);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(12)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<IArtikelService, ArtikelService>(
            "artikel_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromMinutes(10);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(12)
            }).AddStandardResilienceHandler();

        // Same pattern with a 120-second timeout, shorter than the global 180, and the 10-minute
        // pool lifetime derived from the constant.
        services.AddHttpClient<IUsystemService, UsystemService>(
            "usystem_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromSeconds(120);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        // No own timeout, so this client inherits the 180 seconds from the global action.
        services.AddHttpClient<IArtikelgruppenService, ArtikelgruppenService>(
            "agr_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<IFarbenService, FarbenService>(
            "farben_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<IVertreterService, VertreterService>(
            "vertreter_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<ILaenderService, LaenderService>(
            "laender_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        // Registered without AddStandardResilienceHandler, so calls get no retries, circuit
        // breaker or pipeline timeouts. Only the 10-minute HttpClient.Timeout limits them.
        // Kollektion, Edelmetallentwicklung and Portal below follow the same shape.
        services.AddHttpClient<IAfsStatistikService, AfsStatistikService>(
            "afs_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromMinutes(10);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(12)
            });

        // Same configuration as the client above: 10-minute timeout, 12-minute pool lifetime and
        // no resilience pipeline.
        services.AddHttpClient<IKollektionsService, KollektionsService>(
            "kollektion_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromMinutes(10);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(12)
            });

        // Also without a resilience pipeline, so a failed call reaches the service as the first
        // exception or error response.
        services.AddHttpClient<IEdelmetallEntwicklungsService, EdelmetallEntwicklungsService>(
            "edelmetallentwicklung_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromMinutes(10);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(12)
            });

        // --- Versand-API: Mehrere Carrier (DHL, FedEx, UPS) ueber die gemeinsame Versand-API ----------
        // Jede Carrier-Anbindung bekommt eine eigene ResilienceHandler-Pipeline mit angepassten
        // Timeouts und Circuit Breaker, ohne Retry.
        services.AddHttpClient<IVersandServiceDhl, VersandServiceDhl>(
            "versand_dhl_service",
            (serviceProvider, httpClient) =>
            {
                // The three carrier clients are configured identically; a change to one usually
                // has to be mirrored in the other two.
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                // The limits nest as 3 minutes per attempt, under 4 minutes total, under 5 minutes
                // for the HttpClient. With retries disabled, a stalled call therefore ends at the
                // 3-minute attempt timeout, before the outer limits apply.
                httpClient.Timeout = TimeSpan.FromMinutes(5);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler(options =>
            {
                // The resilience options are validated when the pipeline is built: the attempt
                // timeout must not exceed the total timeout (3 ≤ 4).
                options.TotalRequestTimeout.Timeout = TimeSpan.FromMinutes(4);
                options.AttemptTimeout.Timeout = TimeSpan.FromMinutes(3);
                // The circuit breaker's sampling duration must be at least twice the attempt
                // timeout. Here 7 ≥ 2 × 3 = 6 holds; raising the attempt timeout to 4 minutes
                // without also raising this value would fail validation.
                options.CircuitBreaker.SamplingDuration = TimeSpan.FromMinutes(7);
                // The retry strategy stays in the pipeline but treats every outcome as not
                // retriable, so each call makes exactly one attempt. This also leaves the option
                // validation in place.
                options.Retry.ShouldHandle = _ => ValueTask.FromResult(false);
            });

        // FedEx uses the same pipeline as DHL; only the typed client and the name differ.
        services.AddHttpClient<IVersandServiceFedEx, VersandServiceFedex>(
            "versand_fedex_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromMinutes(5);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler(options =>
            {
                options.TotalRequestTimeout.Timeout = TimeSpan.FromMinutes(4);
                options.AttemptTimeout.Timeout = TimeSpan.FromMinutes(3);
                options.CircuitBreaker.SamplingDuration = TimeSpan.FromMinutes(7);
                options.Retry.ShouldHandle = _ => ValueTask.FromResult(false);
            });

        // UPS likewise copies the DHL settings value for value.
        services.AddHttpClient<IVersandServiceUps, VersandServiceUps>(
            "versand_ups_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromMinutes(5);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler(options =>
            {
                options.TotalRequestTimeout.Timeout = TimeSpan.FromMinutes(4);
                options.AttemptTimeout.Timeout = TimeSpan.FromMinutes(3);
                options.CircuitBreaker.SamplingDuration = TimeSpan.FromMinutes(7);
                options.Retry.ShouldHandle = _ => ValueTask.FromResult(false);
            });

        // The address lookup shares the Versand namespace but uses the default resilience pipeline
        // with retries, unlike the carrier clients above.
        services.AddHttpClient<IVersandAdressenService, VersandAdressenService>(
            "versand_adressen_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        // From here on the clients use the default pattern: global timeout, 10-minute pool
        // lifetime and the standard resilience pipeline.
        services.AddHttpClient<IAuswahlService, AuswahlService>(
            "auswahl_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<IAuftragService, AuftragService>(
            "auftrag_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<ICncAuftragService, CncAuftragService>(
            "cncauftrag_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        // Same default pattern; only the indentation of the delegate differs from the neighboring
        // registrations.
        services.AddHttpClient<IStatistikService, StatistikService>(
             "statistik_service",
             (serviceProvider, httpClient) =>
             {
                 httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                 httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
             }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<IKundenUmsatzService, KundenUmsatzService>(
            "kundenumsatz_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        services.AddHttpClient<IGeoInfoService, GeoInfoService>(
            "geoinfo_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        // Portal sets a 10-minute timeout and a 12-minute pool lifetime and, like the clients at
        // Afs and Kollektion, adds no resilience pipeline.
        services.AddHttpClient<IPortalService, PortalService>(
            "portal_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
                httpClient.Timeout = TimeSpan.FromMinutes(10);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(12)
            });

        // Last registration; it follows the default pattern with the standard resilience pipeline.
        services.AddHttpClient<IMilelorProfileService, MilelorProfileService>(
            "milelor_profile_service",
            (serviceProvider, httpClient) =>
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Api.Intranet.Client");
                httpClient.BaseAddress = new Uri(serviceOptions.ServiceUrl);
            }).AddHttpMessageHandler<ApiIntranetAuthorizationMessageHandler>()
            .ConfigurePrimaryHttpMessageHandler(() => new SocketsHttpHandler()
            {
                PooledConnectionLifetime = TimeSpan.FromMinutes(PoolConnectionLifetime * 2)
            }).AddStandardResilienceHandler();

        // Returns the same collection so that the call can be chained in the host's startup code.
        return services;
    }

    /// <summary>
    /// Überladung, die Service- und Auth-Settings direkt aus der Konfiguration (IConfiguration) liest.
    /// </summary>
    /// <param name="services">Service Collection Instanz</param>
    /// <param name="cfg">Konfiguration (IConfiguration)</param>
    /// <returns>Service Collection Instanz</returns>
    public static IServiceCollection RegisterIntranetApiClient(this IServiceCollection services,
        IConfiguration cfg)
    {
        // A missing key yields null. If every key is absent, the main overload throws the
        // ArgumentException for missing authentication. Note that ApiKey is read from the section
        // Intranet:Auth, while the OAuth values come from Intranet:AuthSettings.
        var auth = new AuthSettings()
        {
            ApiKey = cfg["Intranet:Auth:ApiKey"],
            ClientId = cfg["Intranet:AuthSettings:ClientId"],
            ClientSecret = cfg["Intranet:AuthSettings:ClientSecret"],
            Scopes = cfg["Intranet:AuthSettings:Scopes"],
            TokenEndpoint = cfg["Intranet:AuthSettings:TokenEndpoint"],
        };

        // ServiceUrl is not checked here; a missing value only shows up when the first typed
        // client is created and its BaseAddress is built.
        var serv = new ServiceSettings()
        {
            ServiceUrl = cfg["Intranet:ServiceSettings:ServiceUrl"],
            AppName = cfg["Intranet:ServiceSettings:AppName"],
        };

        // All validation and registration happen in the main overload, so both entry points behave
        // the same once the settings objects exist.
        RegisterIntranetApiClient(services, serv, auth);

        // Returns the collection that was passed in, so chaining works the same way as with the
        // main overload.
        return services;
    }
}

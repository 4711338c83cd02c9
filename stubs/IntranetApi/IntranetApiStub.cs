// Stand-in for the Intranet API and its OAuth token endpoint: issues client-credentials tokens and
// answers every other request, if it carries the API key or an issued token, with an echo of it.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace IntranetApi;

/// <summary>Vom Token-Endpunkt ausgegebene Access-Tokens mit ihrem Ablaufzeitpunkt.</summary>
public class IssuedTokens : ConcurrentDictionary<string, DateTimeOffset>
{
}

/// <summary>Baut die Stand-in-App; Einstellungen ApiKey, ClientId und ClientSecret aus appsettings.json oder der Kommandozeile.</summary>
public static class IntranetApiStub
{
    private const int TokenLifetimeSeconds = 3600;

    /// <summary>Erzeugt die App mit Token-Endpunkt und Echo für alle übrigen Pfade.</summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory,
        });
        builder.Services.AddSingleton<IssuedTokens>();
        var app = builder.Build();
        var cfg = app.Configuration;
        var tokens = app.Services.GetRequiredService<IssuedTokens>();

        app.MapPost("/connect/token", async (HttpContext ctx) =>
        {
            var form = await ctx.Request.ReadFormAsync();
            string clientId = form["client_id"], clientSecret = form["client_secret"];
            // Basic-Header nach RFC 6749: Id und Secret sind vor dem Base64 form-url-kodiert.
            if (AuthenticationHeaderValue.TryParse(ctx.Request.Headers.Authorization, out var header)
                && header.Scheme == "Basic")
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Parameter ?? "")).Split(':', 2);
                clientId = WebUtility.UrlDecode(pair[0]);
                clientSecret = pair.Length == 2 ? WebUtility.UrlDecode(pair[1]) : null;
            }

            if (form["grant_type"] != "client_credentials" || clientId is null
                || clientId != cfg["ClientId"] || clientSecret != cfg["ClientSecret"])
            {
                return Results.BadRequest(new { error = "invalid_client" });
            }

            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            tokens[token] = DateTimeOffset.UtcNow.AddSeconds(TokenLifetimeSeconds);
            return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = TokenLifetimeSeconds });
        });

        app.Map("/{**path}", (HttpContext ctx) =>
        {
            var authorization = ctx.Request.Headers.Authorization.ToString();
            string scheme = null;
            if (cfg["ApiKey"] is { Length: > 0 } apiKey && authorization == $"ApiKey {apiKey}")
            {
                scheme = "ApiKey";
            }
            else if (authorization.StartsWith("Bearer ")
                     && tokens.TryGetValue(authorization["Bearer ".Length..], out var expires)
                     && expires > DateTimeOffset.UtcNow)
            {
                scheme = "Bearer";
            }

            return scheme is null
                ? Results.Unauthorized()
                : Results.Json(new
                {
                    method = ctx.Request.Method,
                    path = ctx.Request.Path.Value,
                    userAgent = ctx.Request.Headers.UserAgent.ToString(),
                    scheme,
                });
        });

        return app;
    }
}

// Stand-in for the campaign REST server: builds the web app that serves the app's endpoints under
// /api/ from an in-memory store seeded from seed.json.
using System;
using System.IO;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Welritec.Stubs.Server
{
    public static class ServerApp
    {
        /// <summary>
        /// Builds the server with a fresh store from the seed; the caller starts and stops it (Run,
        /// or StartAsync/StopAsync). The store is the singleton service Store.
        /// </summary>
        public static WebApplication Create(string url = "http://localhost:5080", string seedPath = null)
        {
            var store = Store.Load(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSingleton(store);

            var app = builder.Build();

            // One request at a time works on the store.
            app.Use(async (context, next) =>
            {
                await store.Gate.WaitAsync();
                try { await next(context); }
                finally { store.Gate.Release(); }
            });

            // Every endpoint but those marked AllowAnonymous needs a signed-in user's bearer token.
            app.UseRouting();
            app.Use(async (context, next) =>
            {
                var endpoint = context.GetEndpoint();
                if (endpoint != null && endpoint.Metadata.GetMetadata<IAllowAnonymous>() == null)
                {
                    var header = context.Request.Headers.Authorization.ToString();
                    var user = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                        ? store.UserByToken(header.Substring(7).Trim())
                        : null;
                    if (user == null)
                    {
                        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                        return;
                    }
                    context.Items[nameof(User)] = user;
                }
                await next(context);
            });

            var api = app.MapGroup("/api");
            AccountEndpoints.Map(api, store);
            VoterEndpoints.Map(api, store);
            TeamEndpoints.Map(api, store);
            CommonEndpoints.Map(api, store);
            return app;
        }

        /// <summary>A refused request (400, or 404 for something unknown) with the message as plain text.</summary>
        public static IResult Refuse(string message, int status = 400) => Results.Text(message, "text/plain", statusCode: status);

        /// <summary>The signed-in user of an authorized request.</summary>
        public static User Me(this HttpContext context) => (User)context.Items[nameof(User)];
    }
}

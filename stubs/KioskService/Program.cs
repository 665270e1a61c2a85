// Stand-in for the kiosk service, which can't be reached from here: serves POST /kiosk/create-code/
// as the client's Authenticator, CreateCodeBody and CreateCodeResponse describe it.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;

namespace Clients.Stubs.KioskService
{
    public static class KioskServiceApp
    {
        public static void Main(string[] args) => Build(args).Run();

        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            app.MapPost("/kiosk/create-code/", (HttpRequest request, Dictionary<string, string> body) =>
            {
                string authorization = request.Headers.Authorization;
                if (authorization == null || !authorization.StartsWith("Bearer ") || authorization.Length == "Bearer ".Length)
                {
                    return Results.Json(new { detail = "Authentication credentials were not provided." }, statusCode: 401);
                }
                if (string.IsNullOrEmpty(body.GetValueOrDefault("store_department_id")) || string.IsNullOrEmpty(body.GetValueOrDefault("store_department_key")))
                {
                    return Results.Json(new { error_code = "invalid_store_department", detail = "store_department_id and store_department_key are required." }, statusCode: 400);
                }
                return Results.Json(new { code = Random.Shared.Next(1000000).ToString("D6") });
            });
            return app;
        }
    }
}

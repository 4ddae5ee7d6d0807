using Microsoft.AspNetCore.Builder;
using System;

namespace SidusisCoverage.Tests
{
    /// <summary>
    /// The stand-in SIDUSIS server, started once for the tests on the address of the SidusisApiUrl
    /// setting in testhost.dll.config.
    /// </summary>
    public static class SidusisServerFixture
    {
        private static readonly Lazy<WebApplication> server = new Lazy<WebApplication>(() =>
        {
            var app = SidusisServer.Program.Build(new[] { "--urls", "http://127.0.0.1:5081" });
            app.StartAsync().Wait();
            return app;
        });

        public static void Start() => _ = server.Value;
    }
}

/*
 * Starts the stub kiosk service once for the test class, puts its address in KIOSK_SERVICE_URL,
 * and checks KioskClient.CreateCode against it: a six-digit code for dev and test, a 400 with
 * error fields for an empty department id, and an exception carried on the response for prod.
 */
using Clients.Kiosk.Clients;
using Clients.Stubs.KioskService;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Serilog;
using System;
using System.Linq;
using System.Net;
using Xunit;

namespace Clients.Kiosk.Tests
{
    public sealed class KioskServiceFixture : IDisposable
    {
        private readonly WebApplication _app;

        public KioskServiceFixture()
        {
            // Port 0 lets the OS pick a free port, so the real address is only known from Urls
            // after Start.
            _app = KioskServiceApp.Build(new[] { "--urls", "http://127.0.0.1:0" });
            _app.Start();
            Environment.SetEnvironmentVariable("KIOSK_SERVICE_URL", _app.Urls.First());
        }

        public void Dispose() => _app.StopAsync().Wait();
    }

    public class KioskClientTests : IClassFixture<KioskServiceFixture>
    {
        /// <summary>
        /// A logger with no sinks, so any failure logging is discarded.
        /// </summary>
        private readonly ILogger _logger = new LoggerConfiguration().CreateLogger();

        [Fact]
        public void CreateCode_ReturnsNewCodeForEachDepartment()
        {
            foreach (var (releaseType, departmentId) in new[] { ("dev", "dep-1"), ("test", "dep-2") })
            {
                var response = new KioskClient(_logger, releaseType).CreateCode(departmentId, "key-" + departmentId);

                Assert.True(response.IsSuccessful, response.Content);
                Assert.Matches("^[0-9]{6}$", response.Data.Code);
            }
        }

        [Fact]
        public void CreateCode_WithEmptyDepartmentId_ReturnsServiceError()
        {
            var response = new KioskClient(_logger, "dev").CreateCode("", "key-1");

            Assert.False(response.IsSuccessful);
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // The stub's 400 body holds error_code and detail, which must reach ErrorCode and
            // Detail for these asserts to pass.
            Assert.False(string.IsNullOrEmpty(response.Data.ErrorCode));
            Assert.False(string.IsNullOrEmpty(response.Data.Detail));
        }

        [Fact]
        public void CreateCode_ForOtherReleaseType_ReturnsResponseCarryingException()
        {
            var response = new KioskClient(_logger, "prod").CreateCode("dep-1", "key-1");

            Assert.NotNull(response.ErrorException);
            Assert.Equal(response.ErrorException.Message, response.ErrorMessage);
        }
    }
}

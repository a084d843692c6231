/*
 * Checks request signing against a local stub server. Each test gets a freshly started server and
 * an initialised SDK runner, and both are torn down in Dispose. Send builds a client with the
 * secret under test and runs the request coroutine by pumping engine frames by hand until it
 * finishes. The last test calls the signing helpers directly.
 */
using System;
using System.Collections;
using Seam.SDK;
using Seam.SDK.Core;
using Seam.SDK.Core.Security;
using SeamServerStub;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.Seam
{
    public class SeamRequestSigningTests : IDisposable
    {
        /// <summary>
        /// The stub server and the client read the same default settings, so their ids and secrets
        /// match unless a test passes a different one.
        /// </summary>
        readonly SeamServerSettings _settings = SeamServerSettings.LoadDefault();
        readonly SeamServer _server;
        readonly Uri _endpoint;

        public SeamRequestSigningTests()
        {
            EngineLoop.Reset();
            _server = new SeamServer(_settings);
            // Start returns the endpoint the client must target.
            _endpoint = _server.Start();
            // The SDK's coroutine runner has to exist before any request is sent.
            SeamMonobehavior.InitSeam();
        }

        public void Dispose()
        {
            _server.Dispose();
            EngineLoop.Reset();
        }

        /// <summary>
        /// Returns the HTTP status of one signed request, failing if it takes more than 2000
        /// frames.
        /// </summary>
        long Send(string appSecret, string url, string body, string method)
        {
            var client = new SeamClient().initializeWithOptions(_settings.Region, _settings.Stage, _endpoint, _settings.AppId,
                appSecret, _settings.UserSecret, null, new SeamOptions());
            var request = new SeamWebRequest(client);
            var done = false;
            // Wraps the request coroutine so completion sets a flag the pumping loop can see.
            SeamMonobehavior.RunCoroutine(Then(request.SendWebRequest(url, body, null, null, SeamClient.APP, method), () => done = true));
            for (var frame = 0; !done && frame < 2000; frame++)
            {
                EngineLoop.RunFrame();
                // A 1 ms sleep on each frame gives the server's thread time to answer, so 2000
                // frames allow about two seconds.
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done);
            return request.responseCode;
        }

        /// <summary>
        /// Yielding the inner enumerator lets the runner finish it before the callback runs.
        /// </summary>
        static IEnumerator Then(IEnumerator routine, Action after)
        {
            yield return routine;
            after();
        }

        [Fact]
        public void Requests_signed_with_the_app_secret_are_accepted_with_and_without_a_body()
        {
            // Covers a GET with no body and a POST with a JSON body, both signed with the right
            // secret.
            Assert.Equal(200, Send(_settings.AppSecret, "/slots/v1/games", null, "GET"));
            Assert.Equal(200, Send(_settings.AppSecret, "/featureconfig/v2/context", "{\"keys\":[\"minVersion\"]}", "POST"));
        }

        [Fact]
        public void A_request_signed_with_another_secret_is_refused()
        {
            // A wrong app secret gives 401.
            Assert.Equal(401, Send("not-the-app-secret", "/featureconfig/v2/context", "{\"keys\":[\"minVersion\"]}", "POST"));
        }

        [Fact]
        public void The_auth_header_names_the_session_when_there_is_one_and_the_app_otherwise()
        {
            var signature = SecurityUtil.Sign("app", "secret", "GET", "/users/me", "01/02/2026-10.00.00");
            // Signing with a null body and a content type gives the same result as the overload
            // without a body.
            Assert.Equal(signature, SecurityUtil.Sign("app", "secret", null, "application/json", "GET", "/users/me", "01/02/2026-10.00.00"));
            // A body, even an empty JSON object, changes the signature.
            Assert.NotEqual(signature, SecurityUtil.Sign("app", "secret", "{}", "application/json", "GET", "/users/me", "01/02/2026-10.00.00"));
            // With no session token the credentials read app|appId|date; with one they read
            // app|session|token|date.
            Assert.Equal("RALTERO1-HMAC-SHA256 Credentials:app|appId|d Signature:s",
                SecurityUtil.BuildAuthHeader("RALTERO1", "HMAC-SHA256", "app", null, "d", "s"));
            Assert.Equal("RALTERO1-HMAC-SHA256 Credentials:app|session|tok|d Signature:s",
                SecurityUtil.BuildAuthHeader("RALTERO1", "HMAC-SHA256", "app", "tok", "d", "s"));
        }
    }
}

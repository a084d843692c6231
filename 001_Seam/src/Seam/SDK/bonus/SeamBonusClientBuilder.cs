using System;
using Seam.SDK.Core;
using Seam.SDK.bonus;
using Seam.SDK.bonus.Result;
using Seam.SDK.bonus.Path;
using Seam.SDK.bonus.Model;


namespace Seam.SDK.bonus
{
    /// <summary>
    /// SeamBonusClientBuilder 생성 예시
    /// </summary>
    /// <example>
    /// <code>
    /// SeamOptions options = new SeamOptions();
    /// options.Timeout = 10;
    /// SeamBonusClient client = new SeamBonusClientBuilder().Build(options);
    /// </code>
    /// or
    /// <code>
    /// SeamBonusClient client = new SeamBonusClientBuilder().Build();
    /// </code>
    /// or
    /// <code>
    /// SeamBonusClient client = new SeamBonusClientBuilder().Build(options);
    /// </code>
    /// or
    /// <code>
    /// SeamBonusClient client = new SeamBonusClientBuilder().Build("connection_info_region", "connection_info_stage", "connection_info_endpoind", "security_info_appId", "security_info_appSecret", "security_info_userSecret", options);
    /// </code>
    /// or
    /// <code>
    /// SeamBonusClient client = new SeamBonusClientBuilder().Build("connection_info_region", "connection_info_stage", "connection_info_endpoind", "security_info_appId", "security_info_appSecret", "security_info_userSecret", "security_info_masterSecret", options);
    /// </code>
    /// </example>
    public class SeamBonusClientBuilder
    {
        /// <summary>
        /// Fallback connection settings used by the parameterless and options-only Build overloads;
        /// callers needing another region, stage or endpoint must use an explicit overload.
        /// </summary>
        private const string REGION = "us-east-1";
        private const string STAGE = "integration";
        private const string END_POINT = "https://bonus-api-us-east-1.example";
        /// <summary>
        /// Placeholder credentials; a client built from these constants carries these literal
        /// values unless the explicit overloads are used.
        /// </summary>
        private const string APP_ID = "YOUR_APP_ID";
        private const string APP_SECRET = "YOUR_APP_SECRET";
        private const string USER_SECRET = "YOUR_USER_SECRET";
        /// <summary>
        /// Empty master secret is passed on as-is by the options-only overload, unlike the
        /// seven-string overload, which passes null.
        /// </summary>
        private const string MASTER_SECRET = "";

        /// <summary>
        /// SeamBonusClient Builder 초기화
        /// </summary>
        /// <example>
        /// <code>
        /// SeamBonusClient client = new SeamBonusClientBuilder().Build();
        /// </code>
        /// </example>
        public SeamBonusClient Build()
        {
            // A fresh default SeamOptions is used, so a parameterless build never shares option
            // state with another client.
            return Build(new SeamOptions());
        }

        /// <summary>
        /// SeamBonusClient Builder 초기화
        /// </summary>
        /// <param name="options">SeamOptions</param>
        /// <example>
        /// <code>
        /// SeamOptions options = new SeamOptions();
        /// options.Timeout = 10;
        /// 
        /// SeamBonusClient client = new SeamBonusClientBuilder().Build(options);
        /// </code>
        /// </example>
        public SeamBonusClient Build(SeamOptions options)
        {
            // All shorter overloads funnel into the eight-string Build, so connection setup lives
            // in one place.
            var client = Build(REGION, STAGE, END_POINT, APP_ID, APP_SECRET, USER_SECRET, MASTER_SECRET, options);
            return client;
        }

        /// <summary>
        /// SeamBonusClient Builder 초기화
        /// </summary>
        /// <param name="region">리전</param>
        /// <param name="stage">스테이지</param>
        /// <param name="endPoint">엔드포인트</param>
        /// <param name="appId">소속 아이디</param>
        /// <param name="appSecret">소속 시크릿 키</param>
        /// <param name="userSecret">유저 시크릿 키</param>
        /// <param name="options">SeamOptions</param>
        /// <example>
        /// <code>
        /// SeamOptions options = new SeamOptions();
        /// options.Timeout = 10;
        /// 
        /// SeamBonusClient client = new SeamBonusClientBuilder().Build("connection_info_region", "connection_info_stage", "connection_info_endpoind", "security_info_appId", "security_info_appSecret", "security_info_userSecret", options);
        /// </code>
        /// </example>
        public SeamBonusClient Build(String region, String stage, String endPoint, String appId, String appSecret, String userSecret, SeamOptions options)
        {
            // Omitting the master secret means null is forwarded, which differs from the empty
            // string the default constants supply.
            return Build(region, stage, endPoint, appId, appSecret, userSecret, null, options);
        }

        /// <summary>
        /// SeamBonusClient Builder 초기화
        /// </summary>
        /// <param name="region">리전</param>
        /// <param name="stage">스테이지</param>
        /// <param name="endpoint">엔드포인트</param>
        /// <param name="appId">소속 아이디</param>
        /// <param name="appSecret">소속 시크릿 키</param>
        /// <param name="userSecret">유저 시크릿 키</param>
        /// <param name="masterSecret">마스터 시크릿 키</param>
        /// <param name="options">SeamOptions</param>
        /// <example>
        /// <code>
        /// SeamOptions options = new SeamOptions();
        /// options.Timeout = 10;
        /// 
        /// SeamBonusClient client = new SeamBonusClientBuilder().Build("connection_info_region", "connection_info_stage", "connection_info_endpoind", "security_info_appId", "security_info_appSecret", "security_info_userSecret", "security_info_masterSecret", options);
        /// </code>
        /// </example>
        public SeamBonusClient Build(String region, String stage, String endpoint, String appId, String appSecret, String userSecret, String masterSecret, SeamOptions options)
        {
            // A new SeamClient is created per build; clients returned by separate Build calls do
            // not share this configuration object.
            var configuration = new SeamClient();
            // new Uri throws on a null or malformed endpoint before any initialization runs.
            var apigClient = configuration.initializeWithOptions(region, stage, new Uri(endpoint), appId, appSecret, userSecret, masterSecret, options);
            // The returned client wraps the initialized gateway client.
            return new SeamBonusClient(apigClient);
        }
    }
}

/*
 * Chooses which SeamEnvironment settings the SDK uses. The SeamEnvironment property parses the
 * embedded JSON table of named environments, then returns the entry whose key matches Environment.
 * If parsing yields null or that key is absent, it falls back to the integration entry that
 * DefaultValue builds. As written, Environment returns production, so the production entry is
 * selected.
 */
using Newtonsoft.Json;
using Seam.SDK.Utils.Json;
using System.Collections.Generic;

namespace Seam.SDK {
    [JsonSerialization]
    public class SeamEnvironment {
        public string region { get; set; }

        public string stage { get; set; }

        public string endPoint { get; set; }

        public string appId { get; set; }

        public string appSecret { get; set; }

        public string userSecret { get; set; }

        public string masterSecret { get; set; }
    }

    [JsonSerialization]
    public class SeamFeatureEnvironments {
        /// <summary>
        /// Table of environments keyed by name; the fields in each entry line up with the
        /// properties of SeamEnvironment.
        /// </summary>
        private static string envs = "{\"environments\":{\"integration\":{\"region\":\"us-east-1\",\"stage\":\"integration\",\"endPoint\":\"https://api-dev.example\",\"appId\":\"YOUR_APP_ID\",\"appSecret\":\"YOUR_APP_SECRET\",\"userSecret\":\"YOUR_USER_SECRET\",\"masterSecret\":\"YOUR_INTEGRATION_MASTER_SECRET\"},\"qa\":{\"region\":\"us-east-1\",\"stage\":\"qa\",\"endPoint\":\"https://api-dev.example\",\"appId\":\"YOUR_APP_ID\",\"appSecret\":\"YOUR_APP_SECRET\",\"userSecret\":\"YOUR_USER_SECRET\",\"masterSecret\":\"YOUR_QA_MASTER_SECRET\"},\"production\":{\"region\":\"us-east-1\",\"stage\":\"production\",\"endPoint\":\"https://api-prod.example\",\"appId\":\"YOUR_APP_ID\",\"appSecret\":\"YOUR_APP_SECRET\",\"userSecret\":\"YOUR_USER_SECRET\",\"masterSecret\":\"\"}}}";

        public Dictionary<string, SeamEnvironment> environments { get; set; }

        /// <summary>
        /// Builds a new object on every read with only an integration entry, so a caller that
        /// changes it does not affect later reads.
        /// </summary>
        public static SeamFeatureEnvironments DefaultValue {
            get {
                var debug_env = new SeamEnvironment {
                    region = "us-east-1",
                    stage = "integration",
                    endPoint = "https://api-dev.example",
                    appId = "YOUR_APP_ID",
                    appSecret = "YOUR_APP_SECRET",
                    userSecret = "YOUR_USER_SECRET",
                    masterSecret = ""
                };

                return new SeamFeatureEnvironments {
                    environments = new Dictionary<string, SeamEnvironment> {
                        { "integration", debug_env } 
                    }
                };
            }
        }

        public static SeamEnvironment SeamEnvironment {
            get {
                // The JSON is parsed again on every access and the result is not cached, so each
                // read pays the parsing cost.
                var envsConfig = JsonConvert.DeserializeObject<SeamFeatureEnvironments>(envs);
                if (envsConfig != null && envsConfig.environments.ContainsKey(Environment)) {
                    return envsConfig.environments[Environment];
                }
                return DefaultValue.environments["integration"];
            }
        }

        /// <summary>
        /// This is the key looked up in the table; for example, returning qa would select the qa
        /// entry.
        /// </summary>
        public static string Environment => "production";
    }
}

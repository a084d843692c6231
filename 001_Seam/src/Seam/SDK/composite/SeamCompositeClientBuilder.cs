/*
 * Creates SeamCompositeClient instances through a chain of Build overloads, each filling in
 * missing arguments and calling the next. The parameterless and options-only forms supply the
 * class constants for region, stage, endpoint and credentials, and the seven-argument form passes
 * a null master secret. Only the last overload builds anything: it initializes a new SeamClient
 * and wraps it.
 */
using System;

using Seam.SDK.Core;
namespace Seam.SDK.composite
{
	public class SeamCompositeClientBuilder
	{
		private const string REGION = "us-east-1";
		private const string STAGE = "integration";
		private const string END_POINT = "https://composite-api.example";
		private const string APP_ID = "<app-id>";
		private const string APP_SECRET = "<app-secret>";
		private const string USER_SECRET = "<user-secret>";
		private const string MASTER_SECRET = "<master-secret>";
		public SeamCompositeClient Build(){
			return Build(new SeamOptions());
		}
		public SeamCompositeClient Build(SeamOptions options){
			return Build(
				REGION,
				STAGE,
				END_POINT,
				APP_ID,
				APP_SECRET,
				USER_SECRET,
				MASTER_SECRET,
				options
			);
		}
		public SeamCompositeClient Build(string region,string stage,string endpoint,string appId,string appSecret,string userSecret,SeamOptions options){
			return Build(
				region,
				stage,
				endpoint,
				appId,
				appSecret,
				userSecret,
				null,
				options
			);
		}
		/// <summary>
		/// The endpoint string is parsed with new Uri, so a null, relative or malformed endpoint
		/// throws here, before any client exists.
		/// </summary>
		public SeamCompositeClient Build(string region,string stage,string endpoint,string appId,string appSecret,string userSecret,string masterSecret,SeamOptions options){
			return new SeamCompositeClient(new SeamClient().initializeWithOptions(
				region,
				stage,
				new Uri(endpoint),
				appId,
				appSecret,
				userSecret,
				masterSecret,
				options
			));
		}

	}
}

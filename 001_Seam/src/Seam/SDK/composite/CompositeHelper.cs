/*
 * Builds and runs a named batch command through SeamComposite, then pulls per-alias results out of
 * the response. Callers chain Parameter and SessionToken, then call Execute. The Execute callback
 * stores the response in lastResult and clears the parameters, so the helper can be reused. The
 * instance Extract methods read lastResult, so they are only meaningful once that callback has
 * run. The static overloads take a response directly.
 */
using System;
using System.Collections.Generic;
using Seam.SDK.Core;
using Seam.SDK.users.Model;
using System.Linq;
using Seam.SDK.composite.Model;
using Seam.SDK.Utils.Json;
using Seam.SDK.composite.Result;

namespace Seam.SDK.composite {

	public class CompositeHelper {
		
		private SeamComposite composite;
		private string			name;
		private PostCommandsBatchExecuteResult lastResult;
		private readonly Dictionary<string,object> parameters = new Dictionary<string,object>();
		private string sessionToken;

		public CompositeHelper(SeamComposite composite, string name) {
			this.composite = composite;
			this.name = name;
		}

		public CompositeHelper Parameter(string key, object value) {
            // Dictionary.Add throws on a repeated key, so each key can be set only once per
            // Execute.
            parameters.Add(key, value);
            return this;
        }

		public CompositeHelper SessionToken(string sessionToken) {
            this.sessionToken = sessionToken;
            return this;
        }

		public void Execute(Action<PostCommandsBatchExecuteResult> handleResult) {
			CompositeV1CommandExecuteBatchModel bm = new CompositeV1CommandExecuteBatchModel() {
				name = name,
				parameters = parameters
			};

			// Clear runs before handleResult, so any Parameter calls made inside the handler feed
			// the next Execute.
			composite.postCommandsBatchExecute(bm, sessionToken, delegate(PostCommandsBatchExecuteResult result) {
				lastResult = result;
                parameters.Clear();
                handleResult(result);
			});
		}

		public static CompositeHelper Of(SeamComposite composite, string name) {
			return new CompositeHelper(composite, name);
        }

		public static void With(SeamComposite composite, string name, Action<CompositeHelper> block) {
			CompositeHelper helper = new CompositeHelper(composite, name);
			block(helper);
		}

		public T ExtractResult<T>(string alias) {
			return ExtractResult<T>(lastResult, alias);
		}

		public static T ExtractResult<T>(PostCommandsBatchExecuteResult postCommandsBatchExecute, string alias) {
			if (postCommandsBatchExecute.CompositeV1CommandsResultModel != null) {
				// Find returns the first command with this alias, or null; with no match, a
				// default-constructed T is returned.
				CompositeV1CommandResultModel resultModel = postCommandsBatchExecute.CompositeV1CommandsResultModel.commands.Find((command) => alias.Equals(command.alias));
				if (resultModel != null && resultModel.data != null) {
					// Only the first row is used: for data with two rows, the second is ignored.
					// For an empty list, FirstOrDefault yields null, which is passed on unchanged.
					Dictionary<string,object> data = resultModel.data.FirstOrDefault();
					return (T) JsonHelpers.AutoDeserialize(typeof(T), data);
				}
			}
			return (T) Activator.CreateInstance(typeof(T));
		}

		public CompositeV1CommandResultModel ExtractResultModel(string alias) {
			return lastResult?.CompositeV1CommandsResultModel?.commands.Find((command) => alias.Equals(command.alias));
		}

		public T ExtractResultAs<T>(string alias) where T : SeamBaseResult {
			var commandResult = ExtractResultModel(alias);
			if (commandResult != null) {
				var result = (T) Activator.CreateInstance(typeof(T));
				// The target is the first writable property whose name ends in Model. If there is
				// none, the method returns a plain new instance with no response set.
				var prop = new List<System.Reflection.PropertyInfo>(typeof(T).GetProperties()).Find(p => p.CanWrite && p.Name.EndsWith("Model"));
				if (prop != null) {
					string serialized;
					// A list-typed target receives all rows serialized as an array; any other
					// target receives only data[0].
					if (prop.PropertyType.GetInterface("IList") != null)
						serialized = JsonHelpers.Serialize(commandResult.data);
					else 
						serialized = JsonHelpers.Serialize(commandResult.data[0]);
					
					var value = JsonHelpers.AutoDeserialize(prop.PropertyType, serialized);
					prop.GetSetMethod().Invoke(result, new object[]{ value });
					// The response carries the command's status together with the same JSON text
					// that was just deserialized.
					result.SeamResponse = new SeamResponse(commandResult.status.Value, serialized);
					return result;
				}
			}
			return (T) Activator.CreateInstance(typeof(T));
		}

		public int? ExtractResultCode(string alias) {
			// Null when there is no matching command or the command has no status.
			return ExtractResultModel(alias)?.status;
		}

		public List<T> ExtractListResult<T>(string alias) {
			return ExtractListResult<T>(lastResult, alias);
		}
		
		public static List<T> ExtractListResult<T>(PostCommandsBatchExecuteResult postCommandsBatchExecute, string alias) {
			if (postCommandsBatchExecute.CompositeV1CommandsResultModel != null) {
				CompositeV1CommandResultModel resultModel = postCommandsBatchExecute.CompositeV1CommandsResultModel.commands.Find((command) => alias.Equals(command.alias));
				if (resultModel != null && resultModel.data != null) {
					// Every row is passed on as an object, and each one is converted to T inside a
					// new List of T.
					return (List<T>) JsonHelpers.AutoDeserializeList(typeof(List<T>), typeof(T), resultModel.data.ConvertAll<object>((e) => e));
				}
			}
			return new List<T>();
		}

     }
}

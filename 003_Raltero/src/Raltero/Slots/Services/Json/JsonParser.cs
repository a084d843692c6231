/*
 * Deserializes JSON with Newtonsoft.Json, either at once or on a UniRx background task that hands
 * the result to the callback on the main thread.
 */
using Newtonsoft.Json;
using System;
using UniRx;

namespace Raltero.Slots.Services.Json
{
	public class JsonParser : IJsonParser
	{
		public T Parse<T>(string json) where T : new()
		{
			return JsonConvert.DeserializeObject<T>(json);
		}

		public IDisposable ParseAsync<T>(string json, Action<T> onJsonParsed)
		{
			return Observable.Start(() => JsonConvert.DeserializeObject<T>(json))
					.ObserveOnMainThread()
					.Subscribe(onJsonParsed);
		}
	}
}

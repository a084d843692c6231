/*
 * Parses JSON into T at once, or asynchronously through a callback that returns an IDisposable
 * handle.
 */
using System;

namespace Raltero.Slots.Services.Json {
	public interface IJsonParser {
		T Parse<T>(string json) where T: new();
        IDisposable ParseAsync<T>(string json, Action<T> parsedCallback);
	}
}

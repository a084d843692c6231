namespace Frame.Logger {
	/// <summary>
	/// Log severity, from DEBUG up to ERROR.
	/// </summary>
	public enum LogLevel {
		DEBUG,
		WARNING,
		ERROR
	}
}

/*
 * Signals a failed Steam API call. `Result` holds the returned code only when the `EResult`
 * constructor was used.
 */
using System;
using Steamworks;

namespace QuateRel.AssetManagement {
	public class SteamAPIException : Exception {
		public EResult? Result { get; }

		public SteamAPIException()
			: base("Generic Steam API error has occured.") {
		}

		public SteamAPIException(EResult result)
			: base($"Steam API call returned with non-success result: {result}.") {
			Result = result;
		}

		public SteamAPIException(string message)
			: base(message) {
		}
	}
}

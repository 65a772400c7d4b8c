/*
 * Looks up stored strings by a fixed integer id.
 */
using System.Collections.Generic;

public static class StringDecoder {

	private static readonly Dictionary<int, string> strings = new Dictionary<int, string> {
		{ 564414654, "belreren.Resources.Strings" }
	};

	public static string DecodeString(int id)
	{
		// An id that is not in the table throws KeyNotFoundException from the dictionary indexer.
		return strings[id];
	}
}

using UnityEngine;

/// <summary>
/// Three-letter country codes held in static fields that callers can reassign.
/// </summary>
public class ISOCODE {

	public static string ISO_KOREA = "KOR";
	public static string IOS_US = "USA";
	public static string IOS_JAPAN = "JPN";
	public static string IOS_TAIWAN = "TWN";

	public ISOCODE() {
	}
}

/*
 * Holds three-letter country codes in public static fields that any code can reassign.
 */
using UnityEngine;

public class ISOCODE {

	public static string ISO_KOREA = "KOR";
	public static string ISO_US = "USA";
	public static string ISO_JAPAN = "JPN";
	public static string ISO_TAIWAN = "TWN";

	public ISOCODE() {
	}
}

/*
 * Keeps player stats, modes, colours and key bindings in static fields that any script can read or
 * overwrite directly, with no checks.
 */
using UnityEngine;

public static class PlayerGlobalVariables
{
	public static string name, gunColor;
	public static int exp, level, kills, deaths, health, stage, energy;

	public static bool PlayerLock, magnet, teleportMode, cancelDash;

	public static Color headcolor;

	public static Material BuildColor;

	public static KeyCode structureCode, buildCode, shootCode, dashCode;

	public static string mode, playerMap;
}

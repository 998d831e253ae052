/*
 * Holds one static string, musicName, shared across the game.
 */
using UnityEngine;

public class Global
{
	public static string musicName = "bgMusic";

}

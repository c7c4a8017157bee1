/*
 * Static fields keep shared game state for the whole run: lives start at 6 and the level at 1,
 * with next level 2, alongside score, coins and several bool flags.
 */
using UnityEngine;
using System.Security.Cryptography;

public class GameContex {
	
	public static int numLifes = 6;
	public static int numScore;
	public static int numCoin;
	public static int curLevel = 1;
	public static int nextLevel = 2;
	

	public static bool isSupperMario;
	public static bool isShooting;
	public static bool isShield;
	public static bool admodShowReadyScene = true;
}

using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// Holds the start transforms for player one and player two.
/// </summary>
public class PlayerInitPosition : SingletonComponent<PlayerInitPosition> {
	public Transform player1;
	public Transform player2;
}

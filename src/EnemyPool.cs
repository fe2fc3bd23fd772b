/*
 * Holds the Enemy prefabs from which a random Enemy spawns one.
 */
using UnityEngine;

public class EnemyPool : MonoBehaviour {

		public Enemy[] pool;
	
}

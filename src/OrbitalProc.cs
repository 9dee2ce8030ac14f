/*
 * Spawns random asteroid prefabs around one fixed point each time the UI flags that an hour has
 * passed.
 */
using UnityEngine;

public class OrbitalProc : MonoBehaviour {

	public GameObject[] AsterPrefabs;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Gives a 30% chance per hour flag.
		if ((USER_UI.HourPass)&&(Random.value<0.3f))
		{
			int SpawnCount;
			//spawn
			SpawnCount = Random.Range(0,3);

			// Integer Random.Range excludes its maximum, so this loop runs 0 to 2 times and makes
			// two asteroids each time.
			for (int i = 0;i<SpawnCount;i++)
			{

				// An index from 0 to 3 means AsterPrefabs needs at least four entries.
				Instantiate(AsterPrefabs[Random.Range(0,4)],new Vector3(-827+Random.Range(-50,50),Random.Range(-28,-58), 374+Random.Range(-50,50)), Quaternion.Euler(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360)));
				
				Instantiate(AsterPrefabs[Random.Range(0,4)],new Vector3(-827+Random.Range(-20,20),Random.Range(-35,-45), 374+Random.Range(-20,20)), Quaternion.Euler(Random.Range(0,360),Random.Range(0,360),Random.Range(0,360)));
				
			}

		}

		
	}
}

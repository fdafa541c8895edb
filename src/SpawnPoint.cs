/*
 * Places the object tagged Player at the spawn point that matches the active level when the scene
 * starts. Levels and Spawnpoints are paired by index, so both need at least five entries. The
 * checks run in order, so if several levels are active, the highest index wins.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{

    public Transform[] Spawnpoints;
    public GameObject[] Levels;
    public GameObject Trucks;

    // Use this for initialization
    void Start()
    {
        Trucks = GameObject.FindGameObjectWithTag("Player");

        if (Levels[0].activeInHierarchy)
        {
			Trucks.transform.position = Spawnpoints[0].transform.position;
			Trucks.transform.rotation = Spawnpoints[0].transform.rotation;
        }
        if (Levels[1].activeInHierarchy)
        {
			Trucks.transform.position = Spawnpoints[1].transform.position;
			Trucks.transform.rotation = Spawnpoints[1].transform.rotation;
        }
        if (Levels[2].activeInHierarchy)
        {
			Trucks.transform.position = Spawnpoints[2].transform.position;
			Trucks.transform.rotation = Spawnpoints[2].transform.rotation;
        }

        if (Levels[3].activeInHierarchy)
        {
            Trucks.transform.position = Spawnpoints[3].transform.position;
            Trucks.transform.rotation = Spawnpoints[3].transform.rotation;
        }

        if (Levels[4].activeInHierarchy)
        {
            Trucks.transform.position = Spawnpoints[4].transform.position;
            Trucks.transform.rotation = Spawnpoints[4].transform.rotation;
        }
    }
}

/*
 * Spawns zombie prefabs on a repeating timer from a random side, adding prefab types as the spawn
 * count grows. Start schedules GenZombie, which picks a point, chooses a prefab by comparing the
 * count against level2 and level3, then increments the count.
 */
using System;
using UnityEngine;

public class ZombieGenerator : MonoBehaviour
{
    public int totalZombieMax;
    public float speedGenerate;

    int currentZombieTotal;
    
    public Transform leftSpawnPoint;
    public Transform rightSpawnPoint;

    public GameObject zombieObj1, zombieObj2, zombieObj3;

    public int level2, level3;

    // Start is called before the first frame update
    void Start()
    {
        // First call after two seconds, then every speedGenerate seconds.
        InvokeRepeating("GenZombie", 2f, speedGenerate);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GenZombie()
    {
        // Height varies up to 0.25 around the left point's y, for both sides.
        float posibleLane = UnityEngine.Random.Range(leftSpawnPoint.position.y - (0.25f), leftSpawnPoint.position.y + (0.25f));
        // Integer Range excludes its maximum, giving 0 (left) or 1 (right).
        int generateFrom = UnityEngine.Random.Range(0, 2);
        Vector3 spawnPoint = Vector3.zero;
        if (generateFrom == 0)
            spawnPoint = new Vector3(leftSpawnPoint.position.x, posibleLane, 0);
        else
            spawnPoint = new Vector3(rightSpawnPoint.position.x, posibleLane, 0);

        // With level2 = 5 and level3 = 10, spawns 0–4 use zombieObj1, 5–9 pick one of two, 10
        // onward one of three.
        if(currentZombieTotal < level2)
            Instantiate(zombieObj1, spawnPoint, transform.rotation);
        else if(currentZombieTotal >= level2 && currentZombieTotal < level3)
        {
            int random = UnityEngine.Random.Range(0, 2);
            if(random == 0)
                Instantiate(zombieObj1, spawnPoint, transform.rotation);
            else
                Instantiate(zombieObj2, spawnPoint, transform.rotation);
        }
        else
        {
            int random = UnityEngine.Random.Range(0, 3);
            if(random == 0)
                Instantiate(zombieObj1, spawnPoint, transform.rotation);
            else if(random == 1)
                Instantiate(zombieObj2, spawnPoint, transform.rotation);
            else
                Instantiate(zombieObj3, spawnPoint, transform.rotation);
        }

        currentZombieTotal++;
    }
}

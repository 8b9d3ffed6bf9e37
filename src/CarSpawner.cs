/*
 * Spawns two opposing lanes of cars once, when the scene starts. Each lane steps x from -45 by 7,
 * which gives thirteen cars at -45, -38 … 39. Each car gets a random prefab, a small x jitter, a
 * heading along its lane, a child particle effect and a Car component.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarSpawner : MonoBehaviour {
    public List<GameObject> carPrefabs;
    public GameObject carsParent;

    public GameObject particlePrefab;

    public static CarSpawner Instance;

    void Start() {
        Instance = this;
        spawnCars();
    }

    void spawnCars() {
        for (int i = -45; i < 45; i += 7) {
            GameObject spawned = Instantiate(carPrefabs[Random.Range(0, carPrefabs.Count)], carsParent.transform);
            // Integer Random.Range excludes its maximum, so the jitter is only -1 or 0.
            int randomOffset = Random.Range(-1, 1);
            spawned.transform.position = new Vector3(i + randomOffset, 0, -39.55f);
            spawned.transform.eulerAngles = new Vector3(0, 90, 0);

            Instantiate(particlePrefab, spawned.transform);

            spawned.name = "car" + i;

            spawned.AddComponent<Car>();
        }

        for (int i = -45; i < 45; i += 7) {
            GameObject spawned = Instantiate(carPrefabs[Random.Range(0, carPrefabs.Count)], carsParent.transform);
            int randomOffset = Random.Range(-1, 1);
            // This lane sits 0.9 units from the first one in z and faces the opposite way.
            spawned.transform.position = new Vector3(i + randomOffset, 0, -40.45f);
            spawned.transform.eulerAngles = new Vector3(0, -90, 0);

            Instantiate(particlePrefab, spawned.transform);

            spawned.name = "car" + i;

            spawned.AddComponent<Car>();
        }
    }

    void Update() {

    }
}

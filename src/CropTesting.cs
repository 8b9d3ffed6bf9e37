/*
 * Lays out a test field of every crop, tree, bush and animal pen in columns that run along z.
 * Start builds the bee farm base first, because the Bee is constructed with it, and then places
 * the crop plots, the animals and one pen per animal. Update rebuilds the tree and bush columns
 * every three seconds, cycling them through growth stages 0, 1 and 2. The columns sit at x = -7
 * for crops, -9 for trees, -11 for bushes and -13 for pens.
 */
using System.Collections.Generic;
using UnityEngine;

public class CropTesting : MonoBehaviour {

    public GameObject farmPrefab;
    public List<GameObject> crops;
    public static Animal chicken, pig, cow, sheep, turkey, rabbit, goat, horse, bee, deer, llama, donkey, tortoise, bull, penguin, zebra, ostrich, camel, bison, giraffe;
    /// <summary>
    /// This list is static, so setAnimals empties it before it adds the twenty animals.
    /// </summary>
    public static List<Animal> animals = new List<Animal>();

    public List<GameObject> trees, bushes;
    public static AnimalMovement defaultAnimalMovement = new AnimalMovement(0.03f, 3, 2, 10, 2, 6, 3, 9, 0, 0);
    public static AnimalMovement beeAnimalMovement = new AnimalMovement(0.1f, 2, 1, 5, 10, 15, 0, 0, 0.5f, 2);
    public static AnimalMovement chickenAnimalMovement = new AnimalMovement(0.05f, 3, 2, 8, 2, 6, 3, 9, 0, 0);

    /// <summary>
    /// Prefabs are matched to animals by position, so this array must follow the order in
    /// setAnimals and hold at least twenty entries.
    /// </summary>
    public GameObject[] animalGameObjects;

    public GameObject beeFarmBaseGameObject;
    public static AnimalFarmBase beeFarmBase;

    public GameObject defaultAnimalFarmBaseGameObject;
    public GameObject animalArrowGameObject;
    public static AnimalFarmBase defaultAnimalFarmBase;

    private int loopIndex = 0;

    public Transform treesParent, bushesParent, cropsParent, animalsParent;

    /// <summary>
    /// Starting at the 3 second threshold makes the first Update place stage 0 at once.
    /// </summary>
    float timeIndex = 3;
    void Start()
    {
        beeFarmBase = new AnimalFarmBase(beeFarmBaseGameObject, false);
        setCrops();
        placeAnimalsFarms();
    }

    void Update()
    {
        timeIndex += Time.deltaTime;
        if (timeIndex >= 3) {
            timeIndex = 0;
            setTrees(loopIndex);
            setBushes(loopIndex);
            loopIndex++;
            // The stage cycles 0, 1, 2, 0 and so on.
            if (loopIndex > 2) {
                loopIndex = 0;
            }
        }

    }

    public void setAnimals() {
        animals.Clear();
        chicken = new Chicken("Chicken", 4, chickenAnimalMovement);
        pig = new DefaultAnimal("Pig");
        cow = new DefaultAnimal("Cow");
        sheep = new DefaultAnimal("Sheep");
        turkey = new DefaultAnimal("Turkey");
        rabbit = new DefaultAnimal("Rabbit", 4);
        goat = new DefaultAnimal("Goat");
        horse = new DefaultAnimal("Horse");
        bee = new Bee("Bee", 10, beeFarmBase, beeAnimalMovement);
        deer = new DefaultAnimal("Deer");
        llama = new DefaultAnimal("Llama");
        donkey = new DefaultAnimal("Donkey");
        tortoise = new DefaultAnimal("Tortoise", 2);
        bull = new DefaultAnimal("Bull", 2);
        penguin = new DefaultAnimal("Penguin");
        zebra = new DefaultAnimal("Zebra", 2);
        ostrich = new DefaultAnimal("Ostrich", 2, 0.2f);
        camel = new DefaultAnimal("Camel", 1, 0.2f);
        bison = new DefaultAnimal("Bison", 1, 0.2f);
        giraffe = new DefaultAnimal("Giraffe", 1, 0.2f);
        animals.Add(chicken);
        animals.Add(pig);
        animals.Add(cow);
        animals.Add(sheep);
        animals.Add(turkey);
        animals.Add(rabbit);
        animals.Add(goat);
        animals.Add(horse);
        animals.Add(bee);
        animals.Add(deer);
        animals.Add(llama);
        animals.Add(donkey);
        animals.Add(tortoise);
        animals.Add(bull);
        animals.Add(penguin);
        animals.Add(zebra);
        animals.Add(ostrich);
        animals.Add(camel);
        animals.Add(bison);
        animals.Add(giraffe);

        // Each animal's index equals its list position, which is also the position used to pick
        // its prefab.
        for (int a = 0; a < animals.Count; a++) {
            animals[a].index = a;
            animals[a].setAnimalPrefab(animalGameObjects[a]);
        }
    }
    private void placeAnimalsFarms() {
        setAnimals();
        for (int a = 0; a < animals.Count; a++) {
            // Pens step 2 units down z from 4, so the first is at z = 4 and the twentieth at z =
            // -34.
            GameObject newAnimalFarmBase = Instantiate(animals[a].getAnimalFarmBase().getFarmBase(), new Vector3(-13, 0, 4 - 2 * a), Quaternion.identity, animalsParent);
            MainActivity.Instance.initiateAnimalFarm(newAnimalFarmBase, animals[a]);
        }
    }
    private void setCrops() {
        for (int a = 0; a < crops.Count; a++) {
            GameObject newFarm = Instantiate(farmPrefab, new Vector3(-7, 0, 2 - 2 * a), Quaternion.identity, cropsParent);
            for (int x = 0; x < 2; x++) {
                for (int z = 0; z < 2; z++) {
                    GameObject newCrop = Instantiate(crops[a], Vector3.zero, Quaternion.identity, newFarm.transform);
                    // The four plants form a 2x2 grid at local x of -0.2 or 0.2 and local z of 0.2
                    // or -0.2.
                    newCrop.transform.localPosition = new Vector3(-0.2f + x * 0.4f, 0, 0.2f + z * -0.4f);
                }
            }
        }
    }

    private void setTrees(int stage) {
        // The stage indexes the prefab's children, so each tree and bush prefab needs at least
        // three children, one per growth stage.
        if (stage < 0 || stage > 2) {
            Debug.LogError("Input vault");
            return;
        }
        // Destroy takes effect at the end of the frame, so childCount and the child indexes stay
        // steady while this loop runs. The old stage stays in place until then.
        for (int a = 0; a < treesParent.childCount; a++) {
            Destroy(treesParent.GetChild(a).gameObject);
        }
        for (int a = 0; a < trees.Count; a++) {
           
                // Only the child for the current stage is copied, at x = -9 and z = 2 - 2a.
                Instantiate(trees[a].transform.GetChild(stage).gameObject, new Vector3(-9, 0, 2 - 2 * a), Quaternion.identity, treesParent);
            
        }
    }

    private void setBushes(int stage) {
        if (stage < 0 || stage > 2) {
            Debug.LogError("Input vault");
            return;
        }
        for (int a = 0; a < bushesParent.childCount; a++) {
            Destroy(bushesParent.GetChild(a).gameObject);
        }
        for (int a = 0; a < bushes.Count; a++) {

            // Bushes use the same stage child, one column further out at x = -11.
            Instantiate(bushes[a].transform.GetChild(stage).gameObject, new Vector3(-11, 0, 2 - 2 * a), Quaternion.identity, bushesParent);

        }
    }
}

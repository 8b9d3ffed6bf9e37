/*
 * Builds the game's static catalogs of crops, trees, bushes, animals, decors and locations when
 * the component wakes. Each item is paired with an inspector prefab, sprite or child set by its
 * position in its list. The rest of the class is static helpers that other code calls without an
 * instance. They branch on an entity-order integer to reach the crop, bush, tree or animal
 * category, and compute profits and upgrade costs from values read through ValuesLoader. Awake
 * must run before any of these lists or farm bases are read, since they are all filled there. The
 * last two methods drive per-frame animal walking and idle rocking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EntityActivity : MonoBehaviour {
	
    public GameObject beeFarmBaseGameObject;
    /// <summary>
    /// Created in Awake from beeFarmBaseGameObject before setItems runs, because the bee
    /// constructor receives it.
    /// </summary>
    public static AnimalFarmBase beeFarmBase;

    public GameObject defaultAnimalFarmBaseGameObject;
    public GameObject animalArrowGameObject;
    /// <summary>
    /// Built in Awake with true and the arrow object, while the bee base is built with false and no
    /// arrow.
    /// </summary>
    public static AnimalFarmBase defaultAnimalFarmBase;
    
    /// <summary>
    /// Movement presets handed to specific animal constructors in setItems; the positional numbers
    /// go straight to AnimalMovement.
    /// </summary>
    public static AnimalMovement defaultAnimalMovement = new AnimalMovement(0.03f, 3f, 2f, 15f, 2f, 5f, 3f, 9f, 0f, 0f);
    public static AnimalMovement beeAnimalMovement = new AnimalMovement(0.1f, 2f, 1f, 5f, 10f, 15f, 0f, 0f, 0.1f, 2f);
    public static AnimalMovement chickenAnimalMovement = new AnimalMovement(0.05f, 3f, 2f, 8f, 2f, 6f, 3f, 9f, 0f, 0f);
    public static AnimalMovement sheepAnimalMovement = new AnimalMovement(0.02f, 2.5f, 1.5f, 7f, 3f, 7f, 3f, 8f, 0f, 0f);
    public static AnimalMovement turkeyAnimalMovement = new AnimalMovement(0.06f, 3.5f, 2.5f, 8.5f, 3f, 6f, 3f, 8f, 0f, 0f);
    
	//crops
	public static Crop wheat, carrot, onion, tomato, pumpkin, potato, lettuce, cucumber, leek, corn, sugarCane, kale, chard,
						watermelon, redCabbage, eggPlant, cauliflower, brusselsSprouts, kohlrabi, sunflower;
	
	/// <summary>
	/// Filled in setItems. An item's position here becomes its index, which the profit and cost
	/// formulas raise to powers, so reordering the Add calls changes every value.
	/// </summary>
	public static List<Crop> crops = new List<Crop>();

    /// <summary>
    /// Must hold at least one prefab per crop, in the same order as the crops list, or setItems
    /// throws an index error.
    /// </summary>
    public GameObject[] cropGameObjects;
    
	//trees
	public static Tree appleTree, orangeTree, yellowBirch, redMaple, lemonTree, spruce, pearTree, whiteAsh, peachTree,
						mangoTree, plumTree, coconutTree, walnutTree, pomegranateTree, bananaTree, oliveTree,
						japaneseMaple, gumTree, almondTree, datesTree;
	
	public static List<Tree> trees = new List<Tree>();

    /// <summary>
    /// One parent object per tree, in trees order. Each child of a parent becomes one growth stage,
    /// in child order.
    /// </summary>
    public GameObject[] treesLists;
    
	//bushes
	public static Bush redberryBush, blackberryBush, strawberryBush, agave, redraspberryBush, bamboo, blueberryBush, whiteCurrant,
						boxleafWattle, lavender, artichoke, sharpThornBush, fireBarrelCactus, blackCherryBush, extraPrickyCactus,
						aloeVera, ovensWattle, cottonPlant, grapeBush, pineapplePlant;

	public static List<Bush> bushes = new List<Bush>();
	
    /// <summary>
    /// One parent object per bush, in bushes order, whose children become that bush's stages.
    /// </summary>
    public GameObject[] bushesLists;
    
	//animals
	public static Animal chicken, pig, cow, sheep, turkey, rabbit, goat, horse, bee, deer, llama, donkey, tortoise, bull, penguin,
						zebra, ostrich, camel, bison, giraffe;
	
	public static List<Animal> animals = new List<Animal>();

    /// <summary>
    /// One prefab per animal, matched to the animals list by position.
    /// </summary>
    public GameObject[] animalGameObjects;
    
	//locations
	public static Location unitedStates, canada, india, australia, unitedKingdom, germany, brazil;

    public static List<Location> locations = new List<Location>();

    /// <summary>
    /// One sprite per location, matched by position, so at least seven are needed.
    /// </summary>
    public Sprite[] locationSprites;

    //decors
	public static Decor fence, haybale, woodPlanks, well, mill, tires, rocks, paleOfBoxes, smallWarehouse, pond, fancyPond,
	                     swimmingPool, parasol, flowerGarden, fancyGarden, fountain, plaza, goldenFarmingsStatue,
	                     goldenTreeStatue, goldenChickenStatue;

	public static List<Decor> decors = new List<Decor>();

    /// <summary>
    /// One prefab per decor, in decors order.
    /// </summary>
    public GameObject[] decorGameObjects;
    
    /// <summary>
    /// Localized plural labels filled by setEntitiesNames. The slots are crop, bush, tree, animal,
    /// the same order as entitiesNamesSingleEnglish.
    /// </summary>
    public static string[] entitiesNames = new string[4];
	
    /// <summary>
    /// Localized singular labels filled by setEntitiesNamesSingle in the same slot order.
    /// </summary>
    public static string[] entitiesNamesSingle = new string[4];

    public static string[] entitiesNamesSingleEnglish = {"crop", "bush", "tree", "animal"};

    public GameObject cornerFence;
	public GameObject crossingFence;

    /// <summary>
    /// Points to the most recently woken instance.
    /// </summary>
    public static EntityActivity Instance;

    private void Awake() {
	    Instance = this;
	    // The farm bases are created before setItems because the bee constructor takes
	    // beeFarmBase; swapping the order would give the bee a missing or stale base.
	    defaultAnimalFarmBase = new AnimalFarmBase(defaultAnimalFarmBaseGameObject, true, animalArrowGameObject);
	    beeFarmBase = new AnimalFarmBase(beeFarmBaseGameObject, false);
	    setItems();
    }

    private void setItems() {
	    // Static lists outlive a scene, so clearing first keeps them from doubling if Awake runs
	    // again.
	    crops.Clear(); trees.Clear(); bushes.Clear(); animals.Clear(); locations.Clear(); decors.Clear();
	    //crops
		wheat = new Crop("Wheat");
	    carrot = new Crop("Carrot");
		onion = new Crop("Onion");
		tomato = new Crop("Tomato");
		pumpkin = new Crop("Pumpkin");
		potato = new Crop("Potato");
		lettuce = new Crop("Lettuce");
		cucumber = new Crop("Cucumber");
		leek = new Crop("Leek");
		corn = new Crop("Corn");
		sugarCane = new Crop("Sugar cane");
		kale = new Crop("Kale");
		chard = new Crop("Chard");
		watermelon = new Crop("Watermelon");
		redCabbage = new Crop("Red cabbage");
		eggPlant = new Crop("Eggplant");
		cauliflower = new Crop("Cauliflower");
		brusselsSprouts = new Crop("Brussels sprouts");
		kohlrabi = new Crop("Kohlrabi");
		sunflower = new Crop("Sunflower");
		
		crops.Add(wheat);
		crops.Add(carrot);
		crops.Add(onion);
		crops.Add(tomato);
		crops.Add(pumpkin);
		crops.Add(potato);
		crops.Add(lettuce);
		crops.Add(cucumber);
		crops.Add(leek);
		crops.Add(corn);
		crops.Add(sugarCane);
		crops.Add(kale);
		crops.Add(chard);
		crops.Add(watermelon);
		crops.Add(redCabbage);
		crops.Add(eggPlant);
		crops.Add(cauliflower);
		crops.Add(brusselsSprouts);
		crops.Add(kohlrabi);
		crops.Add(sunflower);

		// Index equals list position, so cropGameObjects must line up with the Add order above.
		for (int i = 0; i < crops.Count; i++) {
			crops[i].index = i;
            crops[i].cropPrefab = cropGameObjects[i];
		}
		
		//trees
		appleTree = new Tree("Apple tree");
		orangeTree = new Tree("Sweet orange tree");
		yellowBirch = new Tree("Yellow birch");
		redMaple = new Tree("Red maple");
		lemonTree = new Tree("Lemon tree");
		spruce = new Tree("Spruce");
		pearTree = new Tree("Pear tree");
		whiteAsh = new Tree("White ash");
		peachTree = new Tree("Peach tree");
		mangoTree = new Tree("Mango tree");
		plumTree = new Tree("Plum tree");
		coconutTree = new Tree("Coconut tree");
		walnutTree = new Tree("Walnut tree");
		pomegranateTree = new Tree("Pomegranate tree");
		bananaTree = new Tree("Banana tree");
		oliveTree = new Tree("Olive tree");
		japaneseMaple = new Tree("Japanese maple");
		gumTree = new Tree("Gum tree");
		almondTree = new Tree("Almond tree");
		datesTree = new Tree("Dates tree");

		trees.Add(appleTree);
		trees.Add(orangeTree);
		trees.Add(yellowBirch);
		trees.Add(redMaple);
		trees.Add(lemonTree);
		trees.Add(spruce);
		trees.Add(pearTree);
		trees.Add(whiteAsh);
		trees.Add(peachTree);
		trees.Add(mangoTree);
		trees.Add(plumTree);
		trees.Add(coconutTree);
		trees.Add(walnutTree);
		trees.Add(pomegranateTree);
		trees.Add(bananaTree);
		trees.Add(oliveTree);
		trees.Add(japaneseMaple);
		trees.Add(gumTree);
		trees.Add(almondTree);
		trees.Add(datesTree);
		
		for (int i = 0; i < trees.Count; i++) {
			trees[i].index = i;
			// Every child of the tree's parent becomes a stage. FarmObject.upgradeFarm swaps to
			// treeStages[upgradeIndex], so a tree needs at least as many children as its
			// entityAmount.
			for (int o = 0; o < treesLists[i].transform.childCount; o++) {
				trees[i].treeStages.Add(treesLists[i].transform.GetChild(o).gameObject);
			}
		}
		
		//bushes
		redberryBush = new Bush("Red berry bush");
		blackberryBush = new Bush("Black berry bush");
		strawberryBush = new Bush("Strawberry bush");
		agave = new Bush("Agave");
		redraspberryBush = new Bush("Red raspberry bush");
		bamboo = new Bush("Bamboo");
		blueberryBush = new Bush("Blueberry bush");
		whiteCurrant = new Bush("White currant");
		boxleafWattle = new Bush("Box leaf wattle");
		lavender = new Bush("Lavender");
		artichoke = new Bush("Artichoke");
		sharpThornBush = new Bush("Sharp thorn bush");
		fireBarrelCactus = new Bush("Fire barrel cactus");
		blackCherryBush = new Bush("Black cherry bush");
		extraPrickyCactus = new Bush("Extra pricky cactus");
		aloeVera = new Bush("Aloe vera");
		ovensWattle = new Bush("Ovens wattle");
		cottonPlant = new Bush("Cotton plant");
		grapeBush = new Bush("Grape bush");
		pineapplePlant = new Bush("Pineapple plant");
		
		bushes.Add(redberryBush);
		bushes.Add(blackberryBush);
		bushes.Add(strawberryBush);
		bushes.Add(agave);
		bushes.Add(redraspberryBush);
		bushes.Add(bamboo);
		bushes.Add(blueberryBush);
		bushes.Add(whiteCurrant);
		bushes.Add(boxleafWattle);
		bushes.Add(lavender);
		bushes.Add(artichoke);
		bushes.Add(sharpThornBush);
		bushes.Add(fireBarrelCactus);
		bushes.Add(blackCherryBush);
		bushes.Add(extraPrickyCactus);
		bushes.Add(aloeVera);
		bushes.Add(ovensWattle);
		bushes.Add(cottonPlant);
		bushes.Add(grapeBush);
		bushes.Add(pineapplePlant);
		
		for (int i = 0; i < bushes.Count; i++) {
			bushes[i].index = i;
			// Same stage rule as trees: bushStages is read by upgradeIndex in FarmObject.
			for (int o = 0; o < bushesLists[i].transform.childCount; o++) {
				bushes[i].bushStages.Add(bushesLists[i].transform.GetChild(o).gameObject);
			}
		}
		
		//animals
		chicken = new Chicken("Chicken", 4, chickenAnimalMovement);
		pig = new DefaultAnimal("Pig");
		cow = new DefaultAnimal("Cow");
		sheep = new Sheep("Sheep", 4, sheepAnimalMovement);
		turkey = new Turkey("Wild turkey", 4, turkeyAnimalMovement);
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
		
		for (int i = 0; i < animals.Count; i++) {
			animals[i].index = i;
			// setAnimalPrefab receives the prefab at the animal's list position.
			animals[i].setAnimalPrefab(animalGameObjects[i]);
		}
		
		//decors
		fence = new Decor("Fence");
		haybale = new Decor("Hay bale");
		woodPlanks = new Decor("Wooden planks");
		well = new Decor("Water well");
		mill = new Decor("Mill");
		tires = new Decor("Tires");
		rocks = new Decor("Rocks");
		paleOfBoxes = new Decor("Pile of boxes");
		smallWarehouse = new Decor("Small warehouse");
		pond = new Decor("Pond");
		fancyPond = new Decor("Fancy pond");
		swimmingPool = new Decor("Swimming pool");
		parasol = new Decor("Parasol");
		flowerGarden = new Decor("Flower garden");
		fancyGarden = new Decor("Fancy garden");
		fountain = new Decor("Fountain");
		plaza = new Decor("Plaza");
		goldenFarmingsStatue = new Decor("Golden farmings statue");
		goldenTreeStatue = new Decor("Golden tree statue");
		goldenChickenStatue = new Decor("Golden chicken statue");
		
		decors.Add(fence);
		decors.Add(haybale);
		decors.Add(woodPlanks);
		decors.Add(well);
		decors.Add(mill);
		decors.Add(tires);
		decors.Add(rocks);
		decors.Add(paleOfBoxes);
		decors.Add(smallWarehouse);
		decors.Add(pond);
		decors.Add(fancyPond);
		decors.Add(swimmingPool);
		decors.Add(parasol);
		decors.Add(flowerGarden);
		decors.Add(fancyGarden);
		decors.Add(fountain);
		decors.Add(plaza);
		decors.Add(goldenFarmingsStatue);
		decors.Add(goldenTreeStatue);
		decors.Add(goldenChickenStatue);
		
		for (int i = 0; i < decors.Count; i++) {
			decors[i].index = i;
			decors[i].decorPrefab = decorGameObjects[i];
		}

		//locations
		unitedStates = new Location("United States", ValuesLoader.getValue("united_states_boost"));
		canada = new Location("Canada", ValuesLoader.getValue("canada_boost"));
		india = new Location("India", ValuesLoader.getValue("india_boost"));
		australia = new Location("Australia", ValuesLoader.getValue("australia_boost"));
		unitedKingdom = new Location("United Kingdom", ValuesLoader.getValue("united_kingdom_boost"));
		germany = new Location("Germany", ValuesLoader.getValue("germany_boost"));
		brazil = new Location("Brazil", ValuesLoader.getValue("brazil_boost"));
		
		locations.Add(unitedStates);
		locations.Add(canada);
		locations.Add(india);
		locations.Add(australia);
		locations.Add(unitedKingdom);
		locations.Add(germany);
		locations.Add(brazil);

		// Locations take sprites by position, and unlike the entity lists they get no index.
		for (int i = 0; i < locations.Count; i++) {
			locations[i].setSprite(locationSprites[i]);
		}
    }

    /// <summary>
    /// Caches localized strings, so it has to run again after the language changes for the labels
    /// to follow.
    /// </summary>
    public static void setEntitiesNames() {
	    entitiesNames[0] = LanguageActivity.getString("crops");
	    entitiesNames[1] = LanguageActivity.getString("bushes");
	    entitiesNames[2] = LanguageActivity.getString("trees");
	    entitiesNames[3] = LanguageActivity.getString("animals");
    }
    
    public static void setEntitiesNamesSingle() {
		entitiesNamesSingle[0] = LanguageActivity.getString("crop");
		entitiesNamesSingle[1] = LanguageActivity.getString("bush");
		entitiesNamesSingle[2] = LanguageActivity.getString("tree");
		entitiesNamesSingle[3] = LanguageActivity.getString("animal");
    }

    /// <summary>
    /// Advances the static index of the category whose order matches. An order matching none of the
    /// four is ignored without any message.
    /// </summary>
    public static void incrementEntityIndex(int order) {
	    if (order == Crop.getEntityOrder()) {
		    //crops
		    Crop.setIndex(Crop.getIndex() + 1);
	    }
	    else if (order == Bush.getEntityOrder()) {
		    //bushes
		    Bush.setIndex(Bush.getIndex() + 1);
	    }  
	    else if (order == Tree.getEntityOrder()) {
		    //trees
		    Tree.setIndex(Tree.getIndex() + 1);
	    }    
	    else if (order == Animal.getEntityOrder()) {
		    //animals
		    Animal.setIndex(Animal.getIndex() + 1);
	    }
    }
	
    /// <summary>
    /// Lets the matching category recompute its own buy cost, and does nothing for an unknown
    /// order.
    /// </summary>
    public static void setEntityBuyCost(int order) {
	    if (order == Crop.getEntityOrder()) {
		    //crops
		    Crop.setBuyCost();
	    }
	    else if (order == Bush.getEntityOrder()) {
		    //bushes
		    Bush.setBuyCost();
	    }  
	    else if (order == Tree.getEntityOrder()) {
		    //trees
		    Tree.setBuyCost();
	    }    
	    else if (order == Animal.getEntityOrder()) {
		    //animals
		    Animal.setBuyCost();
	    }
    }

    /// <summary>
    /// Returns 0 for an order that matches no category, so a loop up to this count runs zero times.
    /// </summary>
    public static int getListCount(int order) {
	    if (order == Crop.getEntityOrder()) {
		    return crops.Count;
	    }
	    if (order == Bush.getEntityOrder()) {
		    return bushes.Count;
	    }
	    if (order == Tree.getEntityOrder()) {
		    return trees.Count;
	    }
	    if (order == Animal.getEntityOrder()) {
		    return animals.Count;
	    }
	    return 0;
    }
	
	/// <summary>
	/// Falls back to 0 for an unknown order, which looks the same as a real first index.
	/// </summary>
	public static int getEntityIndex(int order) {
		if (order == Crop.getEntityOrder()) {
			return Crop.getIndex();
		}
		if (order == Bush.getEntityOrder()) {
			return Bush.getIndex();
		}
		if (order == Tree.getEntityOrder()) {
			return Tree.getIndex();
		}
		if (order == Animal.getEntityOrder()) {
			return Animal.getIndex();
		}
		return 0;
	}
	
    /// <summary>
    /// Unlike the int lookups, an unknown order here logs an error and yields a zero Number.
    /// </summary>
    public static Number getEntityBuyCost(int order) {
	    if (order == Crop.getEntityOrder()) {
		    return Crop.getBuyCost();
	    }
	    if (order == Bush.getEntityOrder()) {
		    return Bush.getBuyCost();
	    }
	    if (order == Tree.getEntityOrder()) {
		    return Tree.getBuyCost();
	    }
	    if (order == Animal.getEntityOrder()) {
		    return Animal.getBuyCost();
	    }
	    Debug.LogError(MainActivity.errorString);
	    return new Number(0, Number.Multiplier.Zero);
    }
	
    /// <summary>
    /// Returns the category's list typed as Entity. An unknown order logs an error and returns
    /// null.
    /// </summary>
    public static List<Entity> getEntityList(int order) {
	    List<Entity> list = null;
	    if (order == Crop.getEntityOrder()) {
		    list = Crop.getEntityList();
	    }else if (order == Bush.getEntityOrder()) {
		    list = Bush.getEntityList();
	    }else if (order == Tree.getEntityOrder()) {
		    list = Tree.getEntityList();
	    }else if (order == Animal.getEntityOrder()) {
		    list = Animal.getEntityList();
	    }
	    else {
		    Debug.LogError(MainActivity.errorString);
	    }

	    return list;
    }
    
    public static void setAllEntitiesProfit() {
	    // Walks orders 0 to 3, so it covers all four categories only when their getEntityOrder
	    // values are exactly those integers.
	    for (int i = 0; i < 4; i++) {
		    setEntitiesProfit(i);
	    }
    }
    
    public static void setEntitiesProfit(int entityOrder) {
	    List<Entity> list = getEntityList(entityOrder);
	    
	    for (int i = 0; i < list.Count; i++) {
		    setEntityProfit(list[i]);
	    }
    }
    
    public static void setEntityProfit(Entity entity) {
	    // Stores the base profit on the entity. FarmObject.setProfit later scales it by the farm's
	    // level.
	    entity.profit = calculateEntityProfit(entity);
    }
    
    /// <summary>
    /// Profit is start × indexMultiplier^index × (upgradeMultiplier + 0.2·order)^upgradeIndex ×
    /// 3^order, kept in Number throughout. For order 2 at upgradeIndex 1, the upgrade factor is
    /// (upgradeMultiplier + 0.4) and the category factor is 9.
    /// </summary>
    public static Number calculateEntityProfit(Entity entity) {
	    Number startValue = Number.convertToNumber(ValuesLoader.getValue("profits_start_value"));
	    Number indexMultiplier = Number.pow(ValuesLoader.getValue("profits_index_multiplier"), entity.index);
	    Number upgradeMultiplier = Number.pow(ValuesLoader.getValue("profits_upgrade_multiplier") + 0.2f * entity.entityOrder, entity.upgradeIndex);
	    Number entityMultiplier = Number.pow(3, entity.entityOrder);
	    
	    Number profit = startValue.multiply(indexMultiplier).multiply(upgradeMultiplier).multiply(entityMultiplier);

	    if (entity is Animal) {
		    //animals produce less because there are less animals at the same time
		    profit = profit.multiply(3f / entity.entityAmount);
	    }

	    return profit;
    }

    public static void setAllEntitiesUpgradeCost() {
	    for (int i = 0; i < 4; i++) {
		    setEntitiesUpgradeCost(i);
	    }
    }
    
    public static void setEntitiesUpgradeCost(int entityOrder) {
	    List<Entity> list = getEntityList(entityOrder);
	    
	    for (int i = 0; i < list.Count; i++) {
		    setEntityUpgradeCost(list[i]);
	    }
    }
    
    public static void setEntityUpgradeCost(Entity entity) {
	    entity.upgradeCost = calculateUpgradeEntityCost(entity);

    }
    
    public static Number calculateUpgradeEntityCost(Entity entity) {
	    // The base grows linearly with category: a configured start of 100 at order 2 gives 300.
	    Number startValue = Number.convertToNumber(ValuesLoader.getInt("upgrade_cost_start_value") * (entity.entityOrder + 1));
	    Number entityIndexMultiplier = Number.pow(ValuesLoader.getValue("upgrade_entity_multiplier"), entity.index);
	    // Here the order adds a whole 1 to the base, against 0.2 in calculateEntityProfit.
	    Number upgradeIndexMultiplier = Number.pow(ValuesLoader.getValue("upgrade_index_multiplier") + entity.entityOrder, entity.upgradeIndex);
	    Number entityMultiplier = Number.pow(3, entity.entityOrder);
	    
	    return startValue.multiply(entityIndexMultiplier).multiply(upgradeIndexMultiplier).multiply(entityMultiplier);
    }
	
    //animal movements

    public static Action defaultWalk(CharacterController charController, Transform transform, float speed, Animal animal,
			    float counter) {
	    // Moves along the object's local back axis by speed × deltaTime × 0.01, so the distance
	    // covered is independent of frame rate. A speed of 100 at 60 frames per second moves about
	    // 0.0167 per frame, which is 1 unit per second.
	    charController.Move(transform.TransformDirection(Vector3.back) * speed * Time.deltaTime * 0.01f);
	    // Height is the base plus |jumpHeight·sin(jumpFrequency·counter)|. The absolute value
	    // turns the wave into repeated hops that never dip below the base, one hop every
	    // π/jumpFrequency of counter. A jumpHeight of 0 keeps the animal flat.
	    transform.position = new Vector3(transform.position.x, animal.getGameObjectHeight() + Mathf.Abs(animal.getAnimalMovement().jumpHeight * Mathf.Sin(animal.getAnimalMovement().jumpFrequency * counter)), transform.position.z);
	    return null;
    }

    public static Action<Transform, int, float> defaultPause(Transform transform, int index, float counter) {
		// Only index 0 rocks, and any other index leaves the transform as it is.
		if (index == 0) {
			// Pitch swings between -8 and 8 degrees with a period of 2π/0.9, about 7 counter
			// units. Yaw is kept and roll is zeroed.
			transform.eulerAngles = new Vector3(8 * Mathf.Sin(0.9f * counter), transform.eulerAngles.y, 0);
		}
		
		return null;
    }
}

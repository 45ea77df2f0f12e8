/*
 * Builds an endless track and the obstacles on it. Start fills weighted lists by repeating each
 * segment and object set, lays out the first run of segments, then starts a coroutine. Each time
 * the world has moved about spawnDistance, that coroutine spawns one row across three lanes.
 * Segments later call Spawn to extend the track from their own end. Update watches the difficulty
 * value and rebuilds the object set weights when it rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldSpawner: MonoBehaviour {
  [System.Serializable]
  public class Seg {
    //The object
    public GameObject segment;
    //The chances of an object being created. For 15% chance set to 15.
    public int appearanceValue = 0;
  }
  /// <summary>
  /// Weighted by repetition: a segment with appearanceValue 15 gets 15 list entries, so its chance
  /// is 15 out of the sum of all values, which matches a percentage only when they add up to 100.
  /// </summary>
  public Seg[] segmentObjects;
  //Float used for spawn distances.
  public float spawnDistance = 1f;
  //Float array to set spawn positions.
  public float[] spawnPos = new float[3];

  public int numberOfSegs;
  List<GameObject> createdSegs = new List<GameObject>();

  [System.Serializable]
  public class ObjectSets {
    public ObjectSet objSet;
    public int minAppearanceValue, maxAppearanceValue;
  }
  public ObjectSets[] objectSets;

  [System.Serializable]
  public class ObjectSet  {
    public Objects[] objects = new Objects[3];
  }
  [System.Serializable]
  public class Objects {
    //The object;
    public GameObject obj;
    //The first distance from the edge, where the object cannot be.
    public float borderAhead;
    //The second distance from the edge, where the objected cannot be.
    public float borderAfter;
  }

  [System.Serializable]
  public class SpecialObject {
    public GameObject specialOb;
    public int firstAppearAfter;
    public int stepsBetweenAppearances;
    /// <summary>
    /// Object step at which it last spawned; 0 means never, which works because obSteps is at least
    /// 1 whenever it is recorded.
    /// </summary>
    public int lastCreated;
  }
  public SpecialObject[] specialObjects;

  //Initialize the segments and objects created.
  List<GameObject> segmentList = new List<GameObject>();
  List<ObjectSet> objectList = new List<ObjectSet>();
  List<SpecialObject> specialObjectList = new List<SpecialObject>();

  GameManager gm;

  public IncreaseDifficulty difficultyIncreaser;
  float dif;
  float prevDif;

  void Start () {
    gm = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager> ();

    dif = difficultyIncreaser.Difficulty;
    prevDif = difficultyIncreaser.Difficulty;

    //Goes through list and adds gameobjects to lists.
    for (int i = 0; i < segmentObjects.Length; i++) {
      for (int j = 0; j < segmentObjects [i].appearanceValue; j++) {
        segmentList.Add (segmentObjects [i].segment);
      }
    }
    for (int i = 0; i < objectSets.Length; i++) {
      for (int j = 0; j < objectSets [i].minAppearanceValue; j++) {
        objectList.Add (objectSets [i].objSet);
      }
    }

    WorldInitialize ();
    StartCoroutine (ObjectSpawnManager ());
  }
  public void OnDifficultyIncrease() {
    objectList.Clear ();
    for (int i = 0; i < objectSets.Length; i++) {
      // Lerp clamps the difficulty to 0..1 and the cast truncates: min 2, max 10 and difficulty
      // 0.3 give 4.4, so 4 copies.
      for (int j = (int)Mathf.Lerp(objectSets [i].minAppearanceValue, objectSets [i].maxAppearanceValue, difficultyIncreaser.Difficulty); j > 0; j--) {
        objectList.Add (objectSets [i].objSet);
      }
    }
  }

  int obSteps = 0;
  bool spCreated = false;

  GameObject created;

  IEnumerator ObjectSpawnManager() {
    float waitTillNewSpawn = 0f;
    float cachedMoveSpeed = gm.worldMoveValue;

    // Frames needed to cover spawnDistance at the current speed, e.g. distance 10, speed 20 and
    // frame time 0.02 give 25 frames, counted down one per frame below.
    waitTillNewSpawn = (spawnDistance / (gm.worldMoveValue * Time.deltaTime));
    //Endless loop to keep generating objects throughout the game.
    while (true) {
      // Pausing is checked before each countdown starts, not during it.
      while (gm.paused) {
        yield return null;
      }
      while (waitTillNewSpawn > 0) {
        waitTillNewSpawn--;
        yield return null;
      }
      SpawnObject ();
      // Keeps the last positive speed so a stopped world does not put zero in the next wait's
      // divisor.
      if (gm.worldMoveValue > 0f) {
        cachedMoveSpeed = gm.worldMoveValue;
      }
      waitTillNewSpawn = (spawnDistance / (cachedMoveSpeed * Time.deltaTime));

    }
  }

  void SpawnObject() {
    obSteps++;
    //Int to set which object is selected out of the objectList.
    int spawnObject = Random.Range (0, objectList.Count);
    for (int i = 0; i < 3; i++) {
      foreach (SpecialObject specialObject in specialObjects) {
        // Due when it has never spawned and obSteps has reached firstAppearAfter, or when more
        // than stepsBetweenAppearances steps have passed since lastCreated. Setting lastCreated to
        // obSteps makes it not due for the remaining lanes, so each special object appears at most
        // once per row.
        if ((specialObject.lastCreated != 0 && obSteps - specialObject.lastCreated > specialObject.stepsBetweenAppearances) ||
            (obSteps >= specialObject.firstAppearAfter && specialObject.lastCreated == 0))
          if (Random.value > 0.33f || i > 2) {
            created = Instantiate (specialObject.specialOb, new Vector3 (spawnPos[i], 0f, 70f), transform.rotation) as GameObject;
            specialObject.lastCreated = obSteps;
            spCreated = true;
          }
      }

      // A lane holding a special object gets nothing from the chosen set, and a null lane entry
      // leaves the lane empty.
      if (!spCreated) {
        if (objectList [spawnObject].objects [i].obj != null) {
          created = Instantiate (objectList [spawnObject].objects [i].obj, new Vector3 (spawnPos[i], 0f, 70f), transform.rotation) as GameObject;
        }
        spCreated = false;
        created = null;
      }
      spCreated = false;
    }
  }

  void WorldInitialize() {
    //We only need to spawn enough platforms to meet number of segments numbers
    int i = numberOfSegs;
    Vector3 platformPos = new Vector3(0f,0f,-10f);

    GameObject newPlatform = new GameObject ();
    while (i > 0) {
      //Randomly select platform segment
      int rand = Random.Range (0, segmentList.Count);
      newPlatform = Instantiate (segmentList [rand], platformPos, transform.rotation) as GameObject;
      platformPos.z += newPlatform.GetComponent<Segment> ().segLength;
      Segment script = newPlatform.GetComponent<Segment> ();
      script.ws = this;
      // Only the last segment laid out keeps doneSpawn false.
      if (i > 1)
        script.doneSpawn = true;
      i--;
    } 
    gm.worldIsSpawned = true;
  }

  public void Spawn(GameObject seg) {
    int rand = Random.Range (0, segmentList.Count);
    // Places the new segment flush against the far end of seg.
    Vector3 platformPos = new Vector3 (0f, 0f, seg.transform.position.z + seg.GetComponent<Segment> ().segLength);

    GameObject newPlatform = Instantiate (segmentList [rand], platformPos, transform.rotation) as GameObject;
    newPlatform.GetComponent<Segment> ().ws = this;
  }

  void Update() {
    dif = difficultyIncreaser.Difficulty;
    // Only a rise triggers the rebuild; a drop or no change keeps the current weights.
    if (dif - prevDif > 0) {
      OnDifficultyIncrease ();
    }
    prevDif = difficultyIncreaser.Difficulty;
  }
}

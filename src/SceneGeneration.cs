/*
 * Keeps a sliding window of three buildings laid out as a staircase. On start they are placed at
 * steps −1, 0 and 1. Each CycleBuildings call destroys the oldest building, shifts the array and
 * adds a building one step further down and ahead.
 */
using UnityEngine;

public class SceneGeneration : MonoBehaviour
{
    // Start is called before the first frame update
    GameObject[] buildings;
    public GameObject[] buildingPrefabs;
    public int buildingDownDelta;
    public int buildingForwardDelta = 50;
    int currentHeight;
    int currentForward;
    void Start()
    {
        currentHeight = buildingDownDelta;
        // The counters start at step 1, where the newest building sits, so the first cycle places
        // a building at step 2. With the default forward step of 50, that is z = 100.
        currentForward = buildingForwardDelta;
        //this will keep track of the buildings that we create
        buildings = new GameObject[3];

        GameObject thisParent = Instantiate(new GameObject(), new Vector3(0, 0, 0), Quaternion.identity);
        thisParent.name = "parent of buildings";
        //make three building objects
        for (int i = -1; i < 2; i++)
        {
            buildings[i + 1] = Instantiate(buildingPrefabs[Random.Range(0, buildingPrefabs.Length)] , new Vector3(0, i*buildingDownDelta, buildingForwardDelta*i), Quaternion.identity);
            buildings[i + 1].transform.parent = thisParent.transform;
        }
    }

    public void CycleBuildings()
    {
        currentForward = currentForward + buildingForwardDelta;
        currentHeight = currentHeight + buildingDownDelta;
        Destroy(buildings[0]);
        buildings[0] = buildings[1];
        buildings[1] = buildings[2];
        buildings[2] = Instantiate(buildingPrefabs[Random.Range(0, buildingPrefabs.Length)], new Vector3(0, currentHeight, currentForward), Quaternion.identity);
    }
}

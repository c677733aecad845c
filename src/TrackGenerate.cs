/*
 * Keeps a road running ahead of the selected vehicle by recycling three road prefab instances
 * instead of creating new ones. Start places the three pieces and finds the vehicle's transform by
 * name from a saved selection. FixedUpdate compares the vehicle's Z with the running Zpos mark.
 * When the vehicle passes it, SpawnRoad raises the mark by 501 and moves the next piece in turn
 * forward.
 */
using System.Collections;
using UnityEngine;

public class TrackGenerate : MonoBehaviour
{
    /// <summary>
    /// Running Z mark for road placement; it starts at 4666 and grows by 501 per SpawnRoad. The
    /// starting pieces sit at Z 4666, 4461 (4666+506-711) and 2026 (4666+1007-3647).
    /// </summary>
    long Zpos = 4666;
    public GameObject RoadObj1, RoadObj2, RoadObj3;
    Transform CarObj;
    int PathCount;
    ArrayList myArrayList = new ArrayList();
    GameObject childobject;
    GameObject childobject1;
    GameObject childobject2;
    void Start()
    {
        Vector3 Pos = new Vector3(500, -0.65f, Zpos);
        Vector3 Pos1 = new Vector3(-14.8f, 0f, Zpos+506-711);
        Vector3 Pos2 = new Vector3(104.59f, 0f, Zpos + 1007-3647);
        childobject = (GameObject)Instantiate(RoadObj1, Pos, Quaternion.Euler(0f, 0f, 0f));
        childobject1 = (GameObject)Instantiate(RoadObj2, Pos1, Quaternion.Euler(0f, 0f, 0f));
        childobject2 = (GameObject)Instantiate(RoadObj3, Pos2, Quaternion.Euler(0f, 0f, 0f));
        myArrayList.Add(childobject);
        myArrayList.Add(childobject1);
        myArrayList.Add(childobject2);
        // Selections 0 to 5 map to objects named 10 to 15. A missing key reads as 0 and so picks
        // 10, and any other value falls back to the object named 4.
        int carid = PlayerPrefs.GetInt("carSelected111");
        if (carid == 0)
        {
            CarObj = GameObject.Find("10").transform;
        }
        else if (carid == 1)
        {
            CarObj = GameObject.Find("11").transform;
        }
        else if (carid == 2)
        {
            CarObj = GameObject.Find("12").transform;
        }
        else if (carid == 3)
        {
            CarObj = GameObject.Find("13").transform;
        }
        else if (carid == 4)
        {
            CarObj = GameObject.Find("14").transform;
        }
        else if (carid == 5)
        {
            CarObj = GameObject.Find("15").transform;
        }
        else
        {
            CarObj = GameObject.Find("4").transform;
        Debug.Log("Got truck4." + CarObj);
        }     
    }
    void FixedUpdate()
    {
        // Car Z is shifted by 4666 to match Zpos's origin, so the first move fires once the car
        // passes Z 510 and the next past Z 1011. Because Zpos rises 501 per call, at most one
        // piece moves per physics step.
        if (CarObj.transform.position.z+ 4666 > Zpos + 510)
        {
            SpawnRoad();
        }
    }
    void SpawnRoad()
    {
        Zpos += 501;
        // PathCount cycles 1, 2, 3 and then resets to 0, which picks the piece to move. On the
        // first call Zpos is 5167, so childobject goes to Z 6181.8.
        PathCount++;
        Debug.Log("PathCount:" + PathCount);
        if (PathCount == 1)
        {
            childobject.transform.position = new Vector3(500, -0.65f, Zpos + 12.8f+1002);
        }
        else if (PathCount == 2)
        {
            childobject1.transform.position = new Vector3(-14.8f, 0, Zpos + 5-711+1002);
        }
        else
        {
            childobject2.transform.position = new Vector3(104.59f, 0, Zpos+5-3647 + 1002);
            PathCount = 0;
        }
    }
}

/*
 * Builds batches of walls from a WallLocation under the WallsParent object and keeps the latest
 * batch in walls so makeSolid can turn them solid. Unless trigger is set, a batch is made at Start
 * and another whenever the timer passes 30000.
 */
using UnityEngine;

public class WallFactory : MonoBehaviour {
    GameObject wall_go;
    Transform wallsParent;
    WallLocation wl;
    Wall[] walls;
    SimpleTimer timer;
    public bool trigger;

    void Start () {
        wallsParent = GameObject.Find("WallsParent").transform;
        walls = new Wall[10];

        if(!trigger) {
            timer = new SimpleTimer();
            makeRandomWalls();
            timer.start();
        }
    }

    void Update () {
        if(!trigger) {
            if(timer.getElapsedTime() > 30000) {
                makeRandomWalls();
                timer.restart();
            }
        }
    }

    public void makeRandomWalls() {
        wl = new WallLocation();

        for(int i = 0; i < wl.x.Length; i++) {
            wall_go = Instantiate(
                Resources.Load("Prefabs/wall")
                as GameObject);
            wall_go.name = "wall_" + i;
            wall_go.transform.SetParent(wallsParent);
            walls[i] = wall_go.GetComponent<Wall>();
            walls[i].initialize(
                wl.x[i],
                wl.y[i],
                wl.horizontal[i],
                wl.length[i]);
            // Nulls every slot past the batch size, so leftovers from a larger earlier batch are
            // skipped by makeSolid; with 3 walls, slots 3 to 9 are cleared.
            cleanUpWalls();
        }

        // mark "wall_go" as garbage
        wall_go = null;
    }

    public void makeSolid() {
        foreach(Wall wall in walls) {
            if(wall != null) {
                wall.spawn();
            }
        }
    }

    public void destroyAllWalls() {
        Transform parent = GameObject.Find("WallsParent").transform;

        // Unity's Destroy is deferred, so the children stay in place and indexing up to childCount
        // still reaches each one.
        for(int i = 0; i < parent.childCount; i++) {
            Destroy(parent.GetChild(i).gameObject);
        }

        cleanUpWalls();
    }

    void cleanUpWalls() {
        if(wl != null && walls != null) {
            for(int i = wl.x.Length; i < walls.Length; i++) {
                walls[i] = null;
            }
        }
    }
}

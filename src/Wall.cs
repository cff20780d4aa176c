/*
 * Places a scaled wall at given coordinates, first as a half-transparent preview with its collider
 * off, then as a solid obstacle once spawn runs. A timed wall does this by itself: it spawns after
 * its timer passes 5000, then destroys itself once the restarted timer passes 15000. initialize
 * must run before spawn, because it fetches the components spawn uses.
 */
using UnityEngine;

public class Wall : MonoBehaviour {
    public bool timed;
    public bool horizontal { get; set; }
    public bool spawned { get; set; }
    public float x_pos { get; set; }
    public float y_pos { get; set; }
    readonly float STANDARD_LENGTH = .5f;
    float horizontalLength;
    float verticalLength;
    BoxCollider2D myCollider;
    MeshRenderer myMeshRenderer;
    Renderer myRenderer;
    SimpleTimer timer;

    void Start () {
        if(timed) {
            timer = new SimpleTimer();
            timer.start();
        }
    }

    void Update () {
        if(timed) {
            if(!spawned) {
                if(timer.ElapsedTime > 5000) {
                    spawn();
                }
            } else {
                if(timer.ElapsedTime > 15000) {
                    destroy();
                }
            }
        }
    }

    /// <summary>
    /// length scales the long axis and STANDARD_LENGTH the other, so a horizontal wall of length 10
    /// gets scale (10, 0.5, 1).
    /// </summary>
    public void initialize(float x, float y, bool horizontal, float length) {
        this.horizontal = horizontal;

        if(horizontal) {
            horizontalLength = length;
            verticalLength = STANDARD_LENGTH;
        } else {
            horizontalLength = STANDARD_LENGTH;
            verticalLength = length;
        }

        myCollider = (BoxCollider2D)GetComponent("BoxCollider2D");
        myMeshRenderer = (MeshRenderer)GetComponent("MeshRenderer");
        myRenderer = (Renderer)GetComponent("Renderer");

        transform.position = new Vector3(x, y, 0);
        transform.localScale = new Vector3(horizontalLength, verticalLength, 1f);

        preSpawn();
    }

    void preSpawn() {
        myCollider.enabled = false;
        myMeshRenderer.material = (Material)Resources.Load("prefabs/wall1");
        Color color = myRenderer.material.color;
        color.a = 0.5f;
        myRenderer.material.color = color;
    }
    public void spawn() {
        if(timed) {
            // Restarting here makes the 15000 destroy limit count from the spawn, not from Start.
            timer.restart();
        }
        myCollider.enabled = true;
        myMeshRenderer.material = (Material)Resources.Load("prefabs/wall1");
        spawned = true;
    }

    public void destroy() {
        Destroy(this.gameObject);
    }

    public override string ToString() {
        return "x_pos: " + x_pos + ", y_pos: " + y_pos;
    }
}

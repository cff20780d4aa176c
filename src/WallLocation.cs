/*
 * Holds one wall layout as parallel arrays in which index i of x, y, horizontal and length
 * describes one wall, read by WallFactory to place each Wall. The constructor picks a layout
 * method, each of which sets howMany, calls setup to size the arrays, and then fills every index.
 */
using UnityEngine;

public class WallLocation {
    /// <summary>
    /// After a layout method runs, howMany equals the length of each of the four arrays.
    /// </summary>
    public int howMany;
    public float[] x;
    public float[] y;
    public bool[] horizontal;
    public float[] length;
    float wallThickness = 0.5f;
    int wallFunctions = 4;

    public WallLocation() {
        // With location fixed at 5, every branch test fails until the last, so w5 is the layout
        // used: three vertical walls of length 10 placed at y 5 and x 2.5, 5 and 7.5.
        float location = 5;

        if(location < 1) {
            w1();
        } else if(location < 2) {
            w2();
        } else if(location < 3) {
            w3();
        } else if(location < 4) {
            w4();
        } else {
            w5();
        }
    }

    void w1() {
        howMany = 5;
        setup();
        x[0] = 5f;
        y[0] = 5f;
        horizontal[0] = true;
        length[0] = 10f;
        x[1] = 5f;
        y[1] = 7.5f;
        horizontal[1] = false;
        length[1] = 5;
        x[2] = 3.3f;
        y[2] = 2.5f;
        horizontal[2] = false;
        length[2] = 5;
        x[3] = 6.7f;
        y[3] = 2.5f;
        horizontal[3] = false;
        length[3] = 5;
        x[4] = 5f;
        y[4] = 2f;
        horizontal[4] = true;
        length[4] = 3.3f;
    }

    void w2() {
        howMany = 3;
        setup();
        x[0] = 5f;
        y[0] = 5f;
        horizontal[0] = false;
        length[0] = 10f;
        x[1] = 5f;
        y[1] = 3.3f;
        horizontal[1] = true;
        length[1] = 10f;
        x[2] = 5f;
        y[2] = 6.7f;
        horizontal[2] = true;
        length[2] = 10f;
    }

    void w3() {
        howMany = 4;
        setup();
        x[0] = 3.3f;
        y[0] = 6f;
        horizontal[0] = true;
        length[0] = 6.7f;
        x[1] = 6.7f;
        y[1] = 10f;
        horizontal[1] = false;
        // 8 plus the 0.5 wall thickness gives a length of 8.5.
        length[1] = 8 + wallThickness;
        x[2] = 6.7f;
        y[2] = 4f;
        horizontal[2] = true;
        length[2] = 6.7f;
        x[3] = 3.3f;
        y[3] = 0f;
        horizontal[3] = false;
        length[3] = 8 + wallThickness;
    }

    void w4() {
        howMany = 4;
        setup();
        x[0] = 2f;
        y[0] = 5f;
        horizontal[0] = false;
        length[0] = 10f;
        x[1] = 4f;
        y[1] = 5f;
        horizontal[1] = false;
        length[1] = 10f;
        x[2] = 6f;
        y[2] = 5f;
        horizontal[2] = false;
        length[2] = 10f;
        x[3] = 8f;
        y[3] = 5f;
        horizontal[3] = false;
        length[3] = 10f;
    }

    void w5() {
        howMany = 3;
        setup();
        x[0] = 2.5f;
        y[0] = 5f;
        horizontal[0] = false;
        length[0] = 10f;
        x[1] = 5f;
        y[1] = 5f;
        horizontal[1] = false;
        length[1] = 10f;
        x[2] = 7.5f;
        y[2] = 5f;
        horizontal[2] = false;
        length[2] = 10f;
    }

    void test() {
        howMany = 5;
        setup();
        for(int i = 0; i < howMany; i++) {
            x[i] = 0f;
            y[i] = 3f;
            horizontal[i] = true;
            length[i] = 2f;
        }
    }

    /// <summary>
    /// howMany must be set before this runs, since it fixes the size of all four arrays; each new
    /// call replaces the previous arrays.
    /// </summary>
    void setup() {
        x = new float[howMany];
        y = new float[howMany];
        horizontal = new bool[howMany];
        length = new float[howMany];
    }
}

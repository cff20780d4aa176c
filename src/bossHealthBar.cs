/*
 * Scales this bar along x to the parent Boss's remaining share of the hit points read at Start,
 * and shows the parent's name in a text box under BossParent; the bar must be a child of the Boss
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class bossHealthBar : MonoBehaviour {
    int max_hp;
    float fullLength;
    GameObject nameTextBox;

    void Start () {
        nameTextBox = GameObject.Find("BossParent").transform.GetChild(0).GetChild(0).gameObject;
        transform.position = new Vector3(5f, 9.4f, 0);
        max_hp = getHP();
        fullLength = transform.localScale.x;
        showName();
    }

    void Update () {

    }

    public void updateHealthBar() {
        // With fullLength 4, max_hp 200 and 50 hp left, the new x scale is 4 times 0.25, which is
        // 1.
        Vector3 newScale = new Vector3(fullLength * getRemainingHpPercentage(), transform.localScale.y, transform.localScale.z);
        transform.localScale = newScale;
    }

    int getHP() {
        int hp = transform.parent.GetComponent<Boss>().hp;
        // Negative hp clamps to 0, keeping the bar from a negative scale.
        if(hp > 0) {
            return hp;
        }
        return 0;
    }

    float getRemainingHpPercentage() {
        float percent = (float)getHP() / (float)max_hp;
        return percent;
    }

    void showName() {
        nameTextBox.SetActive(true);
        nameTextBox.GetComponent<Text>().text = transform.parent.name;
    }

    public void deathAnimation() {
        nameTextBox.GetComponent<Text>().text = "† " + nameTextBox.GetComponent<Text>().text + " †";
    }

    public void removeName() {
        nameTextBox.SetActive(false);
    }
}

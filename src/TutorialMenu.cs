/*
 * Shows one page at a time from the first child of this object, with the second and third children
 * as next and previous buttons whose public handlers step the page index and redraw. Start must
 * run first, since it caches these children.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMenu : MonoBehaviour {
    int page;

    Transform pages;

    Button nextPageButton;
    Button previousPageButton;

    void Start () {
        page = 0;

        pages = this.transform.GetChild(0);

        nextPageButton      = this.transform.GetChild(1).GetComponent<Button>();
        previousPageButton  = this.transform.GetChild(2).GetComponent<Button>();

        goToPage(page);
    }

    void Update () {

    }

    void goToPage(int page) {
        makeEveryPageInactive();

        pages.GetChild(page).gameObject.SetActive(true);

        if(page == 0) {
            previousPageButton.interactable = false;
        } else {
            previousPageButton.interactable = true;
        }

        if(page == 2) {
            nextPageButton.interactable = false;
        } else {
            nextPageButton.interactable = true;
        }
    }

    void makeEveryPageInactive() {
        for(int page = 0; page < pages.childCount; page++) {
            pages.GetChild(page).gameObject.SetActive(false);
        }
    }

    public void goToNextPage() {
        // 3 - 1 makes 2 the last reachable index, the same index goToPage uses to disable the next
        // button.
        if(page < 3 - 1) {
            page++;
        }
        goToPage(page);
    }

    public void goToPreviousPage() {
        if(page > 0) {
            page--;
        }
        goToPage(page);
    }

}

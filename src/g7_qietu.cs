using UnityEngine;

public class g7_qietu : baseGuizi {

    public Transform[] shows;

    public Transform left, right;

    /// <summary>
    /// Cycles through the shows one at a time with the left and right buttons, wrapping at both
    /// ends. It tells GameManager which page is in view for the second and third shows, while Start
    /// shows the first one and sets page 5.
    /// </summary>
    void Start() {
        NewEventInterface.AddOnEvent(left, click);
        NewEventInterface.AddOnEvent(right, click);
        for (int i = 0; i < shows.Length; i++) {
            shows[i].gameObject.SetActive(false);
        }
        shows[0].gameObject.SetActive(true);
		GameManager.GetInstance().changeCurPage(5);
    }

    private void click(Transform go) {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");

        // After Start exactly one show is active, so this loop finds it, switches to its neighbour
        // and returns.
        for (int i = 0; i < shows.Length; i++) {
            if (shows[i].gameObject.activeSelf) {
                shows[i].gameObject.SetActive(false);
                if (go.name.Equals("left")) {
                    // Left from index 0 wraps to the last show, and right from the last show wraps
                    // to index 0.
                    if (i == 0) {
                        shows[shows.Length - 1].gameObject.SetActive(true);
                    } else {
                        shows[i - 1].gameObject.SetActive(true);
                    }
                } else {
                    if (i == shows.Length - 1) {
                        shows[0].gameObject.SetActive(true);
                    } else {
                        shows[i + 1].gameObject.SetActive(true);
                    }
                }
                // Landing on index 0 or any index above 2 leaves the page as it was.
                for (int j = 0; j < shows.Length; j++) {
                    if (shows[j].gameObject.activeSelf) {
						if (j == 1) {
							GameManager.GetInstance().changeCurPage(6);
						} else if (j == 2) {
							GameManager.GetInstance().changeCurPage(7);
						}
                        return;
                    }
                }
            }
        }
    }
}

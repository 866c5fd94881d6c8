/*
 * Shows and hides the two assigned GameObjects, up and down, through four public methods that each
 * set one object's active state.
 */
using UnityEngine;

public class GMTool : MonoBehaviour {

    public GameObject up, down;

    public void OpenDown()
    {
        down.SetActive(true);
    }

    public void OpenUp()
    {
        up.SetActive(true);
    }

    public void CloseDown()
    {
        down.SetActive(false);
    }

    public void CloseUp()
    {
        up.SetActive(false);
    }
}

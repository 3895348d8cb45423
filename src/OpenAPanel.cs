/*
 * Clicking the assigned button shows openPanel if it is hidden; nothing here ever hides it again.
 */
using UnityEngine;

public class OpenAPanel : MonoBehaviour
{

    public UIButton button;
    public GameObject openPanel;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(button.gameObject).onClick += ButtonClick;
    }

    //打开界面
    void ButtonClick(GameObject sender)
    {
        if (!openPanel.activeSelf)
        {
            openPanel.SetActive(true);
        }
    }
}

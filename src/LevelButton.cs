/*
 * Turns each child button into a mission selector. Its sibling index is the mission index, and the
 * button is dimmed and disabled while that mission is locked. A click stores Missions mode and the
 * mission index, then opens the prepare screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

    public Button button;

    public Image block_image;

    public Text label;

    bool opened = false;

    public int id;

    int curLine;

    public void OnEnable()
    {
        // Reordering the buttons in the hierarchy changes which mission each one opens; an index
        // past the end of the missions array throws.
        id = transform.GetSiblingIndex();
        label.text = MenuManager.instance.playerData.missionData.missions[id].missionName;

        if (DataContainer.instance.playerData.missionData.missions[id].Unlock)
        {
            GetComponent<CanvasGroup>().alpha = 1;
            GetComponent<Button>().interactable = true;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 0.5f;
            GetComponent<Button>().interactable = false;
        }

        // OnEnable runs on every enable, so old listeners are cleared to keep one click from
        // firing the handler more than once.
        button.onClick.RemoveAllListeners();

        button.onClick.AddListener(() => {
            Debug.Log("LEVEl BUTTON");
          
            DataContainer.instance.playerData.currentGameMode = GameMode.Missions;
            DataContainer.instance.playerData.currentMission = id;

            MenuManager.instance.OpenScreen(MenuManager.instance.prepare);
            });
    }

}

/*
 * Plays the main-menu intro as a coroutine. It raises the camera, parks the title above the screen
 * and the play button to the right, hides the scaling buttons and pushes the bars off to the
 * right. After the delay the camera lowers, then the title drops, play slides in, and the bars and
 * buttons follow in turn. The game state always ends as Menu. ExitAnimation shrinks the buttons,
 * slides play back out by the same distance and then deactivates the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuAnimationHandler : MonoBehaviour
{

    public GameObject obj_Camera;
    public GameObject obj_Title;
    public GameObject obj_Play;
    public GameObject[] obj_ScalingButtons;
    public GameObject[] obj_TopBarMovement;

    public IEnumerator EntryAnimation(float _fDelaytime = 0)
    {
        if (obj_Camera)
        {
            // Raises the camera to world y 33; it is lowered to 28.43 once the delay has passed.
            obj_Camera.transform.position = new Vector3(obj_Camera.transform.position.x, 33.0f, obj_Camera.transform.position.z);
        }

        obj_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj_Title.GetComponent<RectTransform>().anchoredPosition.x, 500);
        // Both coordinates of play are set to fixed values, so its start point does not depend on
        // its layout position.
        obj_Play.GetComponent<RectTransform>().anchoredPosition = new Vector2(300, -83);

        foreach (GameObject obj in obj_ScalingButtons)
        {
            obj.transform.localScale = Vector3.zero;
        }
        foreach (GameObject obj in obj_TopBarMovement)
        {
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, obj.GetComponent<RectTransform>().anchoredPosition.y);
        }

        yield return new WaitForSeconds(_fDelaytime);

        if (obj_Camera)
        {
            // Not marked local, so this targets world y; the 1.5 s wait matches the tween, so the
            // title waits until the camera stops.
            iTween.MoveTo(obj_Camera, iTween.Hash("y", 28.43f, "time", 1.5f, "easetype", iTween.EaseType.easeInOutQuad));
            yield return new WaitForSeconds(1.5f);
        }

        // Drops the title from y 500 to local y 170.
        iTween.MoveTo(obj_Title, iTween.Hash("y", 170, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine, "islocal", true));
        yield return new WaitForSeconds(0.5f);

        // Slides play 376 to the left; ExitAnimation moves it back by the same 376.
        iTween.MoveTo(obj_Play, iTween.Hash("x", obj_Play.GetComponent<RectTransform>().localPosition.x - 376, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
        yield return new WaitForSeconds(0.35f);

        foreach (GameObject obj in obj_TopBarMovement)
        {
            iTween.MoveTo(obj, iTween.Hash("x", obj.GetComponent<RectTransform>().localPosition.x - 506, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }

        foreach (GameObject obj in obj_ScalingButtons)
        {
            iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.35f, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }

        // Always Menu, because this entry takes no state argument.
        StaticVariables.mGameState = eGAMESTATE.Menu;
    }

    public IEnumerator ExitAnimation()
    {
        foreach (GameObject obj in obj_ScalingButtons)
        {
            // Shrinks each button over 0.1 s, each one starting 0.05 s after the one before.
            iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.zero, "easetype", iTween.EaseType.easeOutBack, "time", 0.1f, "islocal", true));
            yield return new WaitForSeconds(0.05f);
        }
        iTween.MoveTo(obj_Play, iTween.Hash("x", obj_Play.GetComponent<RectTransform>().localPosition.x + 376, "time", 0.15f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
        // Deactivation follows 0.1 s after the 0.15 s play slide starts.
        yield return new WaitForSeconds(0.1f);

        this.gameObject.SetActive(false);
    }
}

/*
 * Plays a short press pulse on a UI object: each pointer down cancels any running iTween
 * components, snaps the scale back to one, grows it to 1.1 and eases it back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonClickAnimation : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private CanvasGroup _BtnCanvasGroup;

    #region Interface Implementation Methods
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GetComponent<iTween>())
        {
            iTween[] c = GetComponents<iTween>();
            for (int i = c.Length - 1; i >= 0; i--)
            {
                Destroy(c[i]);
            }
        }
        gameObject.transform.localScale = Vector3.one;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.05f, "delay", 0.0f, "easetype", iTween.EaseType.linear));

        // The 0.1 s delay holds the object at 1.1 for 0.05 s after the first tween ends.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.05f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
    #endregion
}

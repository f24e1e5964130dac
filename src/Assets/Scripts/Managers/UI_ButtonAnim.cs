/*
 * Scales a UI element to 110% on hover and 95% on press, relative to its Awake scale. Exit
 * restores the scale, so a press holds 95% until the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_ButtonAnim : MonoBehaviour ,IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    private Vector3 startScale;

    private void Awake() => startScale = this.transform.localScale;


    public void OnPointerEnter(PointerEventData e)
    {
        transform.localScale = startScale * 1.1f;
    }

    public void OnPointerExit(PointerEventData e)
    {
        transform.localScale = startScale;
    }

    public void OnPointerDown(PointerEventData e)
    {
        transform.localScale = startScale * 0.95f;
    }
}

// Stand-in for Unity's event system (UnityEngine.EventSystems): the handler interfaces the scripts implement,
// and the host's calls that click a UI object or drag from one UI object to another.
using System;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector3 position;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }

    public static class EventSystem
    {
        // Pointer enter, pointer down, then the Button's onClick. A script's exception is logged, as Unity does.
        public static void Click(GameObject target)
        {
            try { Send(target); }
            catch (Exception e) { Debug.LogError(e); }
        }

        private static void Send(GameObject target)
        {
            var data = new PointerEventData { position = Input.mousePosition };
            foreach (var handler in target.components.OfType<IPointerEnterHandler>().ToArray())
                handler.OnPointerEnter(data);
            foreach (var handler in target.components.OfType<IPointerDownHandler>().ToArray())
                handler.OnPointerDown(data);
            target.GetComponent<Button>()?.onClick.Invoke();
        }

        // Begin drag, drag, drop on the target, end drag on the source, in that order.
        public static void Drag(GameObject source, GameObject target)
        {
            try { Send(source, target); }
            catch (Exception e) { Debug.LogError(e); }
        }

        private static void Send(GameObject source, GameObject target)
        {
            var data = new PointerEventData { position = Input.mousePosition };
            foreach (var handler in source.components.OfType<IBeginDragHandler>().ToArray())
                handler.OnBeginDrag(data);
            foreach (var handler in source.components.OfType<IDragHandler>().ToArray())
                handler.OnDrag(data);
            foreach (var handler in target.components.OfType<IDropHandler>().ToArray())
                handler.OnDrop(data);
            foreach (var handler in source.components.OfType<IEndDragHandler>().ToArray())
                handler.OnEndDrag(data);
        }
    }
}

/*
 * Source item in the sandwich mini-game. When its DraggableComponent begins a drag, it spawns an
 * icon copy under parent that follows the mouse and registers itself with DragManager. Ending the
 * drag destroys the copy and unregisters, so the ingredient itself never moves.
 */
using RabbitGame.Core;
using UnityEngine;
using UnityEngine.UI;
using static RabbitGame.Core.ResourceStorage;
namespace RabbitGame.MiniGames.Sandwich
{
	public class SandwichIngredient : MonoBehaviour
    {
        [SerializeField] private RectTransform parent;

		[SerializeField] public Sprite Icon;
		[SerializeField] GameObject IconPrefab;

		private DraggableComponent draggableComponent;

        private bool IsDrag;

        public ResourceType IngredientType;

        private GameObject ImageObject;

		void Awake()
		{
			// A DraggableComponent must sit on the same object, because it is fetched and
			// subscribed here without a check.
			draggableComponent = GetComponent<DraggableComponent>();
			draggableComponent.OnBeginDragEvent += StartDrag;
			draggableComponent.OnEndDragEvent += EndDrag;
        }

        void StartDrag()
        {
            ImageObject = Instantiate(IconPrefab, parent);

            if (ImageObject.TryGetComponent(out Image imageComponent)) imageComponent.sprite = Icon;
            DragManager.SetCurrentDraggable(gameObject);

            IsDrag = true;

        }

        void Update()
        {
            if(IsDrag)
            {
                if(ImageObject != null)
                {
                    ImageObject.transform.position = Input.mousePosition;
                }
            }
        }

        void EndDrag()
        {
            IsDrag = false;
            Destroy(ImageObject);
            DragManager.RemoveCurrentDraggable(gameObject);
        }

    }
}

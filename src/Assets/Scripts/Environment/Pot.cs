/*
 * Draggable pot that follows the mouse while picked and snaps to whichever anchor it is parented
 * to when dropped. Drop targets call UpdatePosition, which records potPos and reparents the pot.
 * OnDrop then zeroes its local position, so the pot lands exactly on the new anchor.
 */
using RabbitGame.Interfaces;
using UnityEngine;

namespace RabbitGame.Environment
{
	public class Pot : MonoBehaviour, IDraggable
	{
	    [SerializeField] private Transform tablePosition;
	    [SerializeField] private Transform CranePosition;
	    [SerializeField] private Transform CookPosition;
	    private Transform CurrentPosition;
	    private bool IsPicked;
	    
	    public bool isFilled;

	    public enum PotPosition
	    {
	        Table,
	        Crane,
	        Cook
	    }
	    public PotPosition potPos;

	    private float zOffset;

		public void OnPickUp()
		{
			Debug.Log("Взял кастрюлю");
			IsPicked = true;
			// Screen-space depth of the pot, kept so Update moves it on a plane facing the camera
			// at the same distance.
			zOffset = Camera.main.WorldToScreenPoint(transform.position).z;
		}

		void Update()
		{
			if (IsPicked)
			{
				Vector3 mouseScreen = new Vector3(
					Input.mousePosition.x,
					Input.mousePosition.y,
					zOffset
				);

				transform.position = Camera.main.ScreenToWorldPoint(mouseScreen);
			}
		}

		public void OnDrop()
		{
			Debug.Log("Положили");
			IsPicked = false;
			ReturnPosition();
		}

		private void ReturnPosition()
		{
			transform.localPosition = Vector3.zero;
		}

		public void UpdatePosition(PotPosition pos)
		{
			potPos = pos;
			if (pos == PotPosition.Table)
				transform.SetParent(tablePosition);
			else if (pos == PotPosition.Crane)
				transform.SetParent(CranePosition);
			else
				transform.SetParent(CookPosition);
		}
	}
}

/*
 * Lets the player drag a shovel from this button over the grid to remove a placed helper. The slot
 * under the shovel shows Correct when markSlot holds a helper there. Dropping on such a slot plays
 * a sound if enabled, gives back one allowed drag, removes the entry and destroys the helper; any
 * drop clears the highlight and hides the shovel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class DragShovel : MonoBehaviour , IBeginDragHandler, IDragHandler, IEndDragHandler {

	public GameObject preShovel;
	private GameObject shovel;
	private Transform tranShovel;
	public ShowPosition showPosition;
	public CanvasController canvasController;
	private ManagerMusic managerMusic;
	private AudioSource audioPlantOut;


	// Use this for initialization
	void Start () {
		managerMusic = new ManagerMusic();
		audioPlantOut = this.gameObject.GetComponent<AudioSource>();
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		
		// One shovel is instantiated on the first drag and reused after; later drags reactivate it
		// and put it back at the button.
		if  ( shovel == null) {
			shovel = Instantiate(preShovel);
			tranShovel = shovel.transform;
		} else {
			shovel.SetActive(true);
			tranShovel.position = this.gameObject.transform.position;
		}
	}

	
	public void OnDrag(PointerEventData eventData)
	{
		Collider2D coll = Physics2D.OverlapPoint(tranShovel.position ,  1 << LayerMask.NameToLayer("Slot"));

		if (coll)
		{
			string _name = coll.gameObject.name;	
			showPosition.DeleteShow();

			//number HelpObject
			int row = (int)char.GetNumericValue(_name[1]);
			int col = (int)char.GetNumericValue(_name[2]);
			
			int index = row + col * SlotManager.NUMB_ROW;
			// Correct here means the slot holds a helper to remove, the reverse of the check in
			// DragHelp.
			if (DragHelp.markSlot.ContainsKey(index)) {
				showPosition.ShowPos(row,col, TypeShow.Correct);
			} else {
				showPosition.ShowPos(row,col, TypeShow.Error);
			}
		} else {

			showPosition.DeleteShow();
		}
		//thay doi vi tri luon
		tranShovel.position = (Vector2)Camera.main.ScreenToWorldPoint(eventData.position);
	}

	

	public void OnEndDrag(PointerEventData eventData)
	{
		Collider2D coll = Physics2D.OverlapPoint(tranShovel.position ,  1 << LayerMask.NameToLayer("Slot") );
		
		if (coll)
		{
			string _name = coll.gameObject.name;	
			int row = (int)char.GetNumericValue(_name[1]);
			int col = (int)char.GetNumericValue(_name[2]);
			int index = row + col * SlotManager.NUMB_ROW;
			
			GameObject go;
			// A drop on an empty slot removes nothing.
			if (DragHelp.markSlot.TryGetValue(index, out go)) {
				if (managerMusic.GetSound()) {
					audioPlantOut.Play();
				}

				canvasController.ChangeNumbCanDrag(1);
				DragHelp.markSlot.Remove(index);
				Destroy(go);
			}
		}
		

		showPosition.DeleteShow();
		shovel.SetActive(false);
	}
}

/*
 * Sets the parent TerroristAI's alert when a collider tagged Player enters this trigger, unless no
 * parent was found or it is already alerted.
 */
using UnityEngine;

public class PlayerDetector : MonoBehaviour {
	public TerroristAI _parent;
	void Start () {
		if (transform.gameObject.GetComponentInParent<TerroristAI>()) {
			_parent = transform.gameObject.GetComponentInParent<TerroristAI>();	
		}
	}
	void OnTriggerEnter(Collider coll){
		if (coll.tag == "Player" && _parent!=null && !_parent.getAlert()) {
			_parent.setAlert();		
		}
	}
}

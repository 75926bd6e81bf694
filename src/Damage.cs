/*
 * Relays alerts and hits from a body-part object to the TerroristAI found on its transform root.
 */
using UnityEngine;

public class Damage : MonoBehaviour {
	public TerroristAI _parent;
	void Start () {
		if (transform.root.gameObject.GetComponent<TerroristAI>()) {
			_parent = transform.root.gameObject.GetComponent<TerroristAI>();	
		}
	}
	public void setAlerted(){
		_parent.setAlert();
	}
	public void ApplyDamage(float dmg,Vector3 dir){
		if(gameObject.tag!="Head"){
			_parent.ApplyDamage(dmg,dir,gameObject.tag);
		}else{
			// Head hits ignore dmg and always send 120.
			_parent.ApplyDamage(120,dir,gameObject.tag);
		}
	}
}

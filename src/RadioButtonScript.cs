/*
 * Sets the Animator's Selected bool on Select and Unselect messages, fetching the Animator on
 * first use.
 */
using UnityEngine;

public class RadioButtonScript : MonoBehaviour {
	private Animator anim;
	
	public void Select() {
		GetAnim().SetBool("Selected", true);
	}
	
	public void Unselect() {
		GetAnim().SetBool("Selected", false);
	}
	
	private Animator GetAnim() {
		if(anim == null) {
			anim = GetComponent<Animator>();
		}
		return anim;
	}
}

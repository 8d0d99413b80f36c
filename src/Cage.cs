using UnityEngine;

public class Cage : MonoBehaviour {

	public Transform[] controls;
	private Use use;
	private bool open = false;

	void Start () {
		use = GetComponent<Use>();
	}
	
	// Update is called once per frame
	void Update () {
		// count the controls that have no key
		int num = 0;
		foreach (var c in controls)
			if (!c.GetComponent<Use>().has_key)
				num++;

		if (num == 4 && !open){
			use.OnUse();
			open = true;
		}
		else if (open && num == 0){
			use.OnRemoveKey();
			open = false;
		}
	}
}

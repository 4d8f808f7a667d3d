/*
 * Shows or hides the six overlays at children 6 to 11 of obj1 using the saved levels value. For
 * example, levels 2 hides children 6 and 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public GameObject obj1;
	void Start () {
		print("Levelssssss      "+PlayerPrefs.GetInt("levels"));
		for (int i = 0; i < 6; i++)
		{
			
			int a = i + 6;
			if(i<PlayerPrefs.GetInt("levels")){
				
			
				obj1.transform.GetChild(a).gameObject.SetActive(false);
			}
			else{
				
				
				obj1.transform.GetChild(a).gameObject.SetActive(true);
			}
			
		}
	
	}
	

	void Update () {
	
	}
}

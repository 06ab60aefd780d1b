using UnityEngine;


public class MainMenuBtnRESET : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
		private void OnClick()
		{	
            PlayerPrefs.DeleteAll();
		}
}

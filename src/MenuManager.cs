using UnityEngine;

/// <summary>
/// Shows one menu at a time out of disabledObjects.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public GameObject[] disabledObjects;

	public void DisableObject(GameObject obj)
	{
		obj.SetActive(false);
	}

	public void ShowMenu(GameObject menu)
	{
		foreach(GameObject obj in disabledObjects)
		{
			if(obj != menu)
				DisableObject(obj);
		}
		menu.SetActive(true);
	}
}

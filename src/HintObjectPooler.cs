using UnityEngine;

/// <summary>
/// Hands out the hint markers placed under this object in the scene.
/// </summary>
public class HintObjectPooler : MonoBehaviour
{
	public static HintObjectPooler instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The first hidden marker, or null when every marker is in use.
	/// </summary>
	public GameObject GetPooledObject()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			if(!transform.GetChild(i).gameObject.activeSelf)
				return transform.GetChild(i).gameObject;
		}
		return null;
	}
}

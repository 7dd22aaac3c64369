/*
 * Scatters random prefabs from obj inside a box of size objectsize centred on this object, placing
 * one per call. Spawn then re-invokes itself 0.005 seconds later until count passes maxprefab.
 * Start begins the chain, and Awake stores this object in the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SpawnObjects : MonoBehaviour {

	public GameObject[] obj;


   
	public Vector3 postion;
	public float size;

	public Vector3 objectsize;

	public int count;

	public int maxprefab;

	public bool check;

	public static SpawnObjects instance = null;

	public Vector3 pos = new Vector3(-8f, -4f, 0f);
	Vector3 dir = Vector3.right;

	void Awake() 
	{
		instance = this;
	}


	// Use this for initialization
	void Start () 
    {
		check = true;
		Debug.Log ("size of planer" + size);
		Spawn ();

	}
        



	void Spawn()
	{
		for (int i = 0; i < 1; i++) 
		{
			
			GameObject objecttoinit = obj [Random.Range (0, obj.Length)];
			Vector3 objsize = objecttoinit.GetComponent<Renderer> ().bounds.size;

			// Each axis offset is uniform within plus or minus half of objectsize; e.g. objectsize
			// (10, 0, 10) spreads objects over a 10 by 10 square at this object's height.
			Vector3 randomPosition = gameObject.transform.position + new Vector3 (Random.Range (-objectsize.x / 2, objectsize.x / 2),
				Random.Range (-objectsize.y  / 2, objectsize.y / 2), Random.Range (-objectsize.z / 2, objectsize.z / 2));
			
			Instantiate (objecttoinit, randomPosition, Quaternion.identity);

		}
		count ++;

		// count rises after each placement, so from 0 the chain places maxprefab + 1 objects; e.g.
		// maxprefab 3 spawns at counts 1, 2, 3 and 4.
		if (count <= maxprefab) {
			
			Invoke ("Spawn",0.005f);

		} else {

			Debug.Log ("its ok");
		}
	}

}

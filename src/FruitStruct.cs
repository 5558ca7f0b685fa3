using UnityEngine;

public class FruitStruct : MonoBehaviour {

	public int Kind;
	void Awake(){
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool Init(int kind)
	{
		// Animation indices run one ahead of kind, so kind 0 plays animation 1.
		GetComponent<PackedSprite>().PlayAnim(kind+1);
		Kind = kind;
		return true;
	}
	
}

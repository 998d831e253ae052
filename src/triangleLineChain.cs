/*
 * The component holds one chain link's data, read from row indexID of the shared point CSV: the
 * key is in column 17 and the two linked triangles are in columns 15 and 16. Its sprite is swapped
 * by an index into spriteLineChainList.
 */
using UnityEngine;

public class triangleLineChain : MonoBehaviour {

	public Sprite[] spriteLineChainList;

	public int indexID;
	public int chainKey;
	public int chainTraingle01;
	public int chainTraingle02;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setChainKey()
	{
		chainKey=creatTriangle.pointCSV.getInt(indexID,17);
		chainTraingle01=creatTriangle.pointCSV.getInt(indexID,15);
		chainTraingle02=creatTriangle.pointCSV.getInt(indexID,16);
	}

	public void setSprite(int _aSpriteColorType)
	{
		GetComponent<SpriteRenderer>().sprite = spriteLineChainList[_aSpriteColorType];

	}
}

/*
 * The component is one triangle cell of the matrix. It holds its colour and state, and takes its
 * three neighbours from columns 12–14 of the point CSV row at triangle_position_numble. The sprite
 * comes from the active skin plan or a fallback. The particle rotation follows the cell's z angle
 * every frame. In state 6, a toggle swaps the colour between 5 and 6 and tells the level matrix to
 * update its counts.
 */
using UnityEngine;

public class triangleSelf : MonoBehaviour {

	public int[] triangle_position_point;
	public int[] triangle_neighbourhood = new int[3];
	public int triangle_position_numble;
	public int triangle_color;
	public int triangleState; // 0: no light; 1:self light; 2: all same color light 3: own Trgl-chain tangle 4:own Square-chain triangle 
	// 5: own circle-chain triangle 6: matrix change - color-adding-triangle.
	private Vector2 triangle_position_poit1;
	private Vector2 triangle_position_poit2;
	private Vector2 triangle_position_poit3;

	public ParticleSystem showParticle;

	// Use this for initialization
	void Start () {
		// The colour value doubles as the starting state.
		triangleState=triangle_color;
	}

	public void loadParticle()
	{
		showParticle = this.GetComponentInChildren<ParticleSystem>();
		// Converts degrees to radians, e.g. a z of 90 gives about 1.571.
		showParticle.startRotation=this.transform.rotation.eulerAngles.z*Mathf.PI/180;
		showParticle.startColor=creatTriangle.ColorDictionary[triangle_color];
	}

	// Update is called once per frame
	void Update () {
		// showParticle is only assigned in loadParticle, so that must run before the first Update.
		showParticle.startRotation=this.transform.rotation.eulerAngles.z*Mathf.PI/180;

	}

	public void setTriangleColor(int _color)
	{
		triangle_color = _color;
		// The skin plan takes precedence. Without it only colours 0 and 1 get a sprite, and other
		// colours keep the current one.
		if(skinCellUI.usedSkinPlan!=null)
		{
			GetComponent<SpriteRenderer>().sprite=skinCellUI.usedSkinPlan[triangle_color];
		}
		else if(_color ==0)
		{
			GetComponent<SpriteRenderer>().sprite = (Sprite)Instantiate(Resources.Load("flower/0/0",typeof(Sprite)));
		}
		else if(_color ==1)
		{
			GetComponent<SpriteRenderer>().sprite = (Sprite)Instantiate(Resources.Load("flower/0/1",typeof(Sprite)));
		}
	}

	public void neighbourhoodCreat()
	{
		triangle_neighbourhood[0] =creatTriangle.pointCSV.getInt(triangle_position_numble, 12);
		triangle_neighbourhood[1] =creatTriangle.pointCSV.getInt(triangle_position_numble, 13);
		triangle_neighbourhood[2] =creatTriangle.pointCSV.getInt(triangle_position_numble, 14);
	}

	public void stateFunction_state6()
	{
		// A colour of 6 becomes 5 with colorBack(6); any other colour becomes 6 with colorBack(5).
		if(triangleState==6)
		{
				if(triangle_color==6)
				{
					triangle_color=5;
					level6Panel.clone_matrix.GetComponent<creatTriangle>().colorCount(5);
					level6Panel.clone_matrix.GetComponent<creatTriangle>().colorBack(6);
				}else
				{
					triangle_color=6;
					level6Panel.clone_matrix.GetComponent<creatTriangle>().colorCount(6);
					level6Panel.clone_matrix.GetComponent<creatTriangle>().colorBack(5);
				}
		}

	}

}

/*
 * Runs a color puzzle in which triangles on a hexagonal grid are rotated in groups of six around
 * grid points. Start builds each point from an earlier one using a CSV table, places a step-limit
 * box on the points and a triangle in every slot, then shows the link lines after one second. A
 * tap near a point, a tutorial step or the windmill coroutine picks the six triangles around that
 * point (triangle_6th) and moves each one to the next slot (triangleMovment); Update then slides
 * them to their new places. checkGameState measures the connected region of each color, and
 * showWinner ends the round. All steps rely on triangleList being kept in slot order, and
 * dataFixPre must run before Start because Start reads magicLevel and DifficultyType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class creatTriangle : MonoBehaviour {

	public GameObject Triangle;            //此游戏的单位：三角形
	public GameObject TriangleChain;       //此游戏中的连接线
	public GameObject centerRemainPoint;   //此游戏中的中心计步框

	/// <summary>
	/// Chooses the coloring: 0 gives the fixed tutorial pattern and disables taps in Update, 999
	/// gives random colors from colorSet, and any other value picks the rows read from
	/// magicLevelCSV and colorPlanCSV.
	/// </summary>
	public  static int magicLevel;

	private  float usedTotalTime = 0;      //本局所用总时长


	public static float markUsedTotalTime;  //标记上轮游戏用时



	public const float triangleBaseLeth=1.4f;         //三角形的边长（根据机型进行调节，可以不用）
	/// <summary>
	/// Set in Start to 1 or triangleBaseLeth. It scales the step vectors and the triangle and link
	/// sizes, and through triangleLeth/triangleBaseLeth (for example 1/1.4 ≈ 0.71) it also scales
	/// the step boxes and the tap radius.
	/// </summary>
	public static float triangleLeth = 1.4f;         //三角形的边长（根据机型进行调节，可以不用）

	public static float chainLineScale = 0.15f;       //游戏中表示相同颜色的长条的缩放倍数

	private int ClickTrianglePoint_index;    //此游戏中点击的三角形字段



	/// <summary>
	/// Used directly as an index into Triangle_Numble, Triangle_Point and TriangleChain_Numble by
	/// most methods, so 0 gives 6 triangles, 7 points and no links; the tap loop in Update indexes
	/// Triangle_Point with DifficultyType-1.
	/// </summary>
	[System.NonSerialized]
	public static int DifficultyType;        //游戏中的三角形数目，根据星级分别设置为1,2,3,4,  6个，24个，54个，96个


	/// <summary>
	/// Values 4 and 5 replace the planned step budgets in cloneTriangle; set by dataFixPre.
	/// </summary>
	[System.NonSerialized]
	public static int GameType;              //游戏类型


	/// <summary>
	/// Selects the showWinner case; set only by dataFixPre.
	/// </summary>
	private int GameWinType;                //上面GameType的值，根据模式设置为0,1,2. 

	/// <summary>
	/// Also gates play: taps and windmill turns need it to be 0, and every showWinner case requires
	/// 0 and then sets it to 1, so a win fires once per round.
	/// </summary>
	public static int GameWinPre = 0;       //此游戏是否胜利，1表示胜利游戏结束，其余状态表示游戏未胜利  

	/// <summary>
	/// After a tap, each even value starts windmillDoMove and the state-6 action in
	/// gameTypeChangeStyle.
	/// </summary>
	public static int clickTimeCount = 0;   //此游戏中的点击次数计数
                                            
                                            //信息类
	public List<GameObject> triangleList = new List<GameObject>();                           //此游戏中所有三角形构成的list集合

  /// <summary>
  /// Filled once in cloneTriangle with the triangles created with color 6; gameTypeChangeStyle
  /// picks from it.
  /// </summary>
  private List<GameObject> triangleListforState6 = new List<GameObject>();                   //模式6的存放 三角形list集合

	private Vector2[] pointVecterDirection;              //7个顶点方向向量的存储

	private Vector2 pointVecterDirection11;              //此游戏中所用到的7个顶点方向向量中的第7个

    /// <summary>
    /// Holds six step vectors of length triangleLeth, added in Start at -60°, -120°, 180°, 120°,
    /// 60° and 0°; column 5 of pointCSV picks one of them.
    /// </summary>
    private List<Vector3> pointVecterDirectionlist = new List<Vector3>();        //此游戏中所用到的7个顶点方向向量

    /// <summary>
    /// Centroid of each slot, indexed by slot number minus one; Update slides moved triangles
    /// toward these.
    /// </summary>
    private List<Vector3> trianglePositionList = new List<Vector3>();            //各个三角形位置的存放集合

    /// <summary>
    /// Grid vertex positions in local space, with index 0 at the origin; they are also the tap
    /// targets in Update.
    /// </summary>
    public static List<Vector3> trianglePointList=new List<Vector3>();           //用于存放游戏中的顶点集合
	
	public static  Dictionary<int,Color> ColorDictionary;                        //此游戏中的可操作的颜色字典

	private Dictionary<int,string> ColorDictionaryName;                          //上述颜色的字符串
	


	private const   int colorImageNumble = 7;                //此游戏中可操作的颜色个数  7个

	public static int colorShowInNormal = 6;

  /// <summary>
  /// Counts the triangles of each color as they are created; checkGameState compares each entry
  /// with the size of that color's connected region.
  /// </summary>
  private int[] colorCountList;                            //颜色种类统计集合,为形成此list做个准备

	/// <summary>
	/// Size of the region found for each color in the last checkGameState; entry 6 is never
	/// measured and stays 0.
	/// </summary>
	private int[] colorCountIntime;                          //实时颜色种类统计集合

	public static int[] colorWinner;                         //颜色种类，各个种类是否成功 0为失败，1为成功

	/// <summary>
	/// Step budgets given to every box in GameType 4 and 5, in place of the plan from
	/// centerPointPlanCSV.
	/// </summary>
	private const int maxLimitStep = 999;
	private const int maxSuperModeStep = 12;





 
	private int[] Triangle_Numble = new int[]{6,24,54,96};                 //此游戏中各级三角形总数 1-6,2-24,3-54,4-96(调用的时候要数值-1)

	private int[] Triangle_Point = new int[]{7,19,37,61};                  //各级的顶点数目（调用的时候要数值-1）

	private int[] TriangleChain_Numble = new int[]{0,30,72,300};           //各级的连线个数（调用的时候要数值-1）

  /// <summary>
  /// True while windmillDoMove is not running; taps are ignored while it is false, so automatic
  /// turns and tap turns never share triangleChosedIndex at once.
  /// </summary>
  private bool StartCoroutineStoped =true;

	/// <summary>
	/// Slot of the first of the six triangles, saved before triangleMovment overwrites it so the
	/// last triangle can take it.
	/// </summary>
	private int i_position_numble_0;                       //战斗两个三角形对换中用的临时变量


	/// <summary>
	/// Static, so it is created once and reused by later Start calls; particleLoopChange and
	/// oncomplete01 use it.
	/// </summary>
	public static ParticleSystem finishEffect;       //此游戏中最终的粒子效果


    public GameObject _teachUI;

    /// <summary>
    /// Rows are numbered by point or by triangle: columns 1 to 3 give a triangle's vertex indices,
    /// 4 and 5 give a point's parent point and step direction, and 6 to 11 give the six triangles
    /// around a point.
    /// </summary>
    public static CSV pointCSV;

    public static CSV centerPointPlanCSV;
    //三角形容器
    private List<GameObject> triangleChosedIndex=new List<GameObject>();        //点击中心点后选择的六个三角形的存放集合 （用于移动中的一个存储）

    /// <summary>
    /// Filled in indexID order, so entry i is the link with indexID i+1.
    /// </summary>
    private List<GameObject> triangleLineChainList=new List<GameObject>();      //游戏中的各个链接线的存储集合
	
	/// <summary>
	/// Entry i sits on grid point i, which the tap and windmill indexes rely on.
	/// </summary>
	private List<GameObject> centerPointList=new List<GameObject>();            //游戏中的中心计步框27个



	private int colorPlanChosed;
	private int centerPointPlanChosed;



    // Use this for initialization
    void Start () {
				////初始化变量
				//1.颜色计数
				colorCountList=new int[colorImageNumble];           
				colorWinner = new int[colorImageNumble];
				// trianglePointList is static; it is recreated here so a new round does not append
				// to the points of an earlier one.
				trianglePointList =new List<Vector3>();
				// Level settings come from preColorTeach's table, keyed by magicLevel.
				colorPlanChosed=preColorTeach.magicLevelCSV.getIntByString(magicLevel,"colorPlan");
				centerPointPlanChosed=preColorTeach. magicLevelCSV.getIntByString(magicLevel,"centerPointPlan");

				// A triangleLeth flag of 1 selects the smaller grid; any other value uses
				// triangleBaseLeth.
				if(preColorTeach. magicLevelCSV.getIntByString(magicLevel,"triangleLeth")==1){
					triangleLeth=1;
				}else{
					triangleLeth=triangleBaseLeth;
				}



				//2.关卡计数
				usedTotalTime = 0;    //已用秒数
				GameWinPre = 0;       //游戏未完成0，完成1
				clickTimeCount = 0;   //游戏中的点击次数


				for(int i=0;i<colorImageNumble-1;i++)
				{
					colorWinner[i]=0;
				}
				//3.游戏效果粒子
				if(finishEffect == null)
				{
					// Loaded only when the static effect is missing, so one instance serves every
					// round.
					finishEffect = Instantiate(Resources.Load("prefab/effectPrefab/win_effectN", typeof(ParticleSystem))) as ParticleSystem;
				}
				//显示的颜色管理
				ColorDictionary = new Dictionary<int,Color>();
				ColorDictionary.Add(0, new Color(0, 0.14f, 0.9f, 1));
				ColorDictionary.Add(1, Color.red);
				ColorDictionary.Add(2, Color.magenta);
				ColorDictionary.Add(3, Color.green);
				ColorDictionary.Add(4, Color.white);
				ColorDictionary.Add(5, Color.yellow);
				ColorDictionary.Add(6, Color.black);
    
				ColorDictionaryName = new Dictionary<int, string>();
				ColorDictionaryName.Add(0, "red");
				ColorDictionaryName.Add(1, "blue");
				ColorDictionaryName.Add(2, "green");
				ColorDictionaryName.Add(3, "yellow");
				ColorDictionaryName.Add(4, "magenta");
				ColorDictionaryName.Add(5, "white");
				ColorDictionaryName.Add(6, "black");
				//显示规则
				pointCSV=new CSV();
				// Both tables must be loaded before cloneTriangle, which reads them for every
				// point, box and triangle.
				pointCSV.loadFileFromPre((TextAsset)Instantiate(Resources.Load("data/triangleToPoint", typeof(TextAsset))));

				centerPointPlanCSV=new CSV();
				centerPointPlanCSV.loadFileFromPre((TextAsset)Instantiate(Resources.Load("data/centerPointPlan", typeof(TextAsset))));

				// Sin and cos of 30° give a step of length triangleLeth at -60°; pointCSV column 5
				// reaches the six vectors added here by index 0 to 5.
				pointVecterDirectionlist.Add(new Vector3(Mathf.Sin(1 * Mathf.PI / 6) * triangleLeth,
					-Mathf.Cos(1 * Mathf.PI / 6) * triangleLeth, 0));
				pointVecterDirectionlist.Add(new Vector3(
					-Mathf.Sin(1 * Mathf.PI / 6) * triangleLeth,
					-Mathf.Cos(1 * Mathf.PI / 6) * triangleLeth, 0));
				pointVecterDirectionlist.Add(new Vector3(-1 * triangleLeth, 0, 0));
				pointVecterDirectionlist.Add(new Vector3(
					-Mathf.Sin(1 * Mathf.PI / 6) * triangleLeth,
					Mathf.Cos(1 * Mathf.PI / 6) * triangleLeth, 0));
				pointVecterDirectionlist.Add(new Vector3(
					Mathf.Sin(1 * Mathf.PI / 6) * triangleLeth,
					Mathf.Cos(1 * Mathf.PI / 6) * triangleLeth, 0));
				pointVecterDirectionlist.Add(new Vector3(1 * triangleLeth, 0, 0));
				// cloneTriangle needs the CSV tables, the step vectors and DifficultyType from
				// dataFixPre to be set first.
				cloneTriangle(DifficultyType);
				GameObject g= Instantiate(_teachUI);
				g.transform.localScale=Vector3.one;
				
		}
    //预置下 游戏数据
		public void dataFixPre(int _magicLevel,int _wintype,int _gameModeType,int _difftype)
		{
			// Until the startEver key exists, the tutorial level 0 is forced whatever level is
			// passed; startShow writes that key once the tutorial is won.
			if(!PlayerPrefs.HasKey("startEver")){magicLevel=0;}
			else{magicLevel =_magicLevel;}
			GameType = _gameModeType;
			GameWinType = _wintype;
			DifficultyType=_difftype;
		}


    #region 创建三角形以及信息传递区域

      /// <summary>
      /// 生成此游戏中的三角形
      /// </summary>
      /// <param name="difficultyType">1简单(6),2中等(24),3困难(54),4超级(96)</param>
		private void cloneTriangle(int difficultyType)
		{

			// The origin is point 0, and every later point is built from an earlier one.
			trianglePointList.Add(new Vector3(0, 0, 0));
      #region------- 创建sence元素

			for (int i = 0; i < Triangle_Point[difficultyType] - 1; i++)
			{
				// Point i+1 is the point named in column 4 plus the step named in column 5; for
				// example, a row with parent 0 and direction 5 puts the point at (triangleLeth,
				// 0).
				trianglePointList.Add(new Vector3(trianglePointList[pointCSV.getInt(i + 1, 4)].x + pointVecterDirectionlist[pointCSV.getInt(i + 1, 5)].x,
					trianglePointList[pointCSV.getInt(i + 1, 4)].y + pointVecterDirectionlist[pointCSV.getInt(i + 1, 5)].y, 0));
				//中心计数创建

				GameObject rempoint = Instantiate(centerRemainPoint);
				// The box goes on point i, which already existed before this iteration, so boxes
				// cover points 0 to Triangle_Point-2 and the last point gets none.
				rempoint.transform.localPosition = trianglePointList[i];

				rempoint.transform.SetParent(transform);
				// Boxes are sized relative to the base length: 1 when triangleLeth is 1.4, and
				// about 0.71 when it is 1.
				rempoint.transform.localScale = new Vector3(triangleLeth/triangleBaseLeth, triangleLeth/triangleBaseLeth, triangleLeth/triangleBaseLeth);

        int remainData;
				//设置为不同的按键值
				if (GameType == 4)
				{
					remainData = maxLimitStep;
				}
				else if (GameType == 5)
				{
					remainData = maxSuperModeStep;
				}
				else
				{
					// Other modes read the budget for box i from the chosen plan row, column i+1.
					remainData = centerPointPlanCSV.getInt(centerPointPlanChosed,i+1);
				}
				rempoint.GetComponent<stepLimit>().iniStepLimit(remainData);
				rempoint.GetComponent<stepLimit>().indexOfSound=i;
				centerPointList.Add(rempoint);
}
      #endregion

			for (int i_point = 0; i_point < Triangle_Numble[difficultyType]; i_point++)    // i_point  等于三角形的 numble  
			{
        //三角形的几个信息 创建
      #region----- 三角形编号存储,以及相应的顶点,颜色存储

        Vector3 triangle_position = new Vector3(
                   (trianglePointList[pointCSV.getInt(i_point + 1, 1)].x + trianglePointList[pointCSV.getInt(i_point + 1, 2)].x + trianglePointList[pointCSV.getInt(i_point + 1, 3)].x) / 3,
                   (trianglePointList[pointCSV.getInt(i_point + 1, 1)].y + trianglePointList[pointCSV.getInt(i_point + 1, 2)].y + trianglePointList[pointCSV.getInt(i_point + 1, 3)].y) / 3,
				   0);
        // Centroid of the three vertices; for example, vertices (0,0), (0.7,-1.21) and
        // (-0.7,-1.21) give (0,-0.81).
        trianglePositionList.Add(triangle_position);
       
		GameObject clone = TriangleClone(i_point, triangle_position);
		triangleList.Add(clone);
		// Only triangles created with color 6 are listed for gameTypeChangeStyle.
		if (clone.GetComponentInChildren<triangleSelf>().triangle_color == 6)
		{
			triangleListforState6.Add(clone);
		}

				 
		#endregion
			}

		
    showEffectIfOnStart();
      #region------ 连接样线的创建

		// Links are built in a coroutine so they can be shown after a one-second pause.
		StartCoroutine(loadChainData());
		#endregion
	}

    /// <summary>
    /// //三角形的创建 以及初始化
    /// </summary>
    /// <param name="i_point">i_point  等于三角形的 numble </param>
    /// <returns></returns>
    GameObject TriangleClone(int i_point, Vector3 vector)
    {   Quaternion quaternion;
		Vector3 scale=new Vector3(triangleLeth,triangleLeth,triangleLeth);
		if(skinCellUI.usedSkinPlankey == 0){
			// With skin 0, slot i_point is turned i_point*60° about z; the quaternion uses half
			// that angle, so i_point 1 gives sin 30° and cos 30°, a 60° turn, and consecutive
			// slots face opposite ways.
			quaternion = new Quaternion(0, 0, Mathf.Sin((float)(i_point)/2 * 60 * Mathf.PI / 180), Mathf.Cos((float)(i_point) /2* 60 * Mathf.PI / 180));
		}else{
			quaternion = Quaternion.identity;
		}
        GameObject clone = Instantiate(Triangle);
        clone.transform.parent = this.transform;
        clone.transform.localPosition = vector;
        clone.transform.localRotation = quaternion;
        clone.transform.localScale = scale;

        // From() makes the tween start at zero scale and grow to the scale set just above.
        clone.transform.DOScale(Vector3.zero, 1.25f).From().SetEase(Ease.OutBack);
        //调颜色状态检查用
		 if (magicLevel == 0)
        {
            // The tutorial layout gives these nine slots color 1 and all the others color 0.
            if (i_point == 0 || i_point == 1 || i_point == 3 || i_point == 6 || i_point == 7 || i_point == 8 || i_point == 9 || i_point == 11 || i_point == 12)
            {
                clone.GetComponentInChildren<triangleSelf>().setTriangleColor(1);
                colorCount(1);
            }
            else 
            {
                clone.GetComponentInChildren<triangleSelf>().setTriangleColor(0);
                colorCount(0);
            }

        }
        else if (magicLevel == 999)
        {
            // colorSet tallies its own pick, so colorCount is not called here.
            clone.GetComponentInChildren<triangleSelf>().setTriangleColor(colorSet());
        }
		else{
			int colorChanged=preColorTeach.colorPlanCSV.getInt(colorPlanChosed,i_point+1);
			// A negative plan value leaves a hole: the triangle keeps the negative color, is
			// hidden and is not tallied, so it never joins a region or a link.
			if(colorChanged>=0){
					colorCount(colorChanged);
					clone.GetComponentInChildren<triangleSelf>().setTriangleColor(colorChanged);
			}else{
				clone.GetComponentInChildren<triangleSelf>().triangle_color=colorChanged;
				clone.SetActive(false);
			}
			
		}

        //信息初始化创建
        clone.GetComponentInChildren<triangleSelf>().triangle_position_point = new int[3];
		// Holes get no particle, and showEffectIfOnStart skips them too.
		if(clone.GetComponentInChildren<triangleSelf>().triangle_color>=0){
				clone.GetComponentInChildren<triangleSelf>().loadParticle();
		}

		
        // Slot numbers are 1-based, so triangle i_point starts in slot i_point+1.
        triangleInfo(i_point + 1, clone);
        return clone; 
    }

	/// <summary>
	/// Snaps a triangle to its slot position, ending its slide at once.
	/// </summary>
	private void onCompleteTween(GameObject _position,Vector3 _positionVector){
		_position.transform.localPosition=_positionVector;
	}


	private void showEffectIfOnStart(){
		// Plays the spawn particle of every colored triangle once all of them exist.
		foreach(GameObject t in triangleList)
		{
			if(t.GetComponent<triangleSelf>().triangle_color>=0)
			t.GetComponent<triangleSelf>().showParticle.Play();
		}
	}

	private IEnumerator loadChainData() {
   
		// Link i_point+1 is placed midway between the triangles in its two slots, which are still
		// at their home centroids here. Links refer to slots, so a line stays between the same two
		// slots after any turn.
		for (int i_point = 0; i_point < TriangleChain_Numble[DifficultyType]; i_point++)
		{
			//读取文件数据
			Vector3 lnkscale = new Vector3(triangleLeth, triangleLeth, triangleLeth) * chainLineScale;
			GameObject linkclone = Instantiate(TriangleChain);
			linkclone.transform.parent = this.transform;
			linkclone.transform.localScale = lnkscale;
			linkclone.GetComponent<triangleLineChain>().indexID = i_point + 1;
			// setChainKey is called before chainTraingle01 and chainTraingle02 are read; both are
			// 1-based slot numbers.
			linkclone.GetComponent<triangleLineChain>().setChainKey();
			linkclone.transform.localPosition =
				(triangleList[linkclone.GetComponent<triangleLineChain>().chainTraingle01 - 1].transform.localPosition
				 + triangleList[linkclone.GetComponent<triangleLineChain>().chainTraingle02 - 1].transform.localPosition) / 2;
				 // Links start hidden, and drawLineIfChain decides which ones to show.
				 linkclone.SetActive(false);             
			triangleLineChainList.Add(linkclone);
		}
#region 游戏动画基调，展示延时

 // The wait lets most of the 1.25-second grow-in tween finish before any line appears.
 yield return new WaitForSeconds(1);

#endregion
      drawLineIfChain(true);
	}
	//转换线长的key
	private int chainKeyGetChainIdex(string _key)
	{
		// Searches only the first 30 links for a matching key and returns its 0-based index; a
		// miss also returns 0, the same value as a match on the first link.
		for (int i = 0; i < 30; i++)
		{
			if (_key == triangleLineChainList[i].GetComponent<triangleLineChain>().chainKey.ToString())
			{
				return triangleLineChainList[i].GetComponent<triangleLineChain>().indexID - 1;
			}
		}
		return 0;
	}

	private bool centerRemainShow(int _index){

		// Spends one step of box _index if any is left and reports whether the turn may go ahead.
		// Starting from 2, taps leave 1 (true), 0 (true), then -1 (false), so a budget of N allows
		// N turns and the box then stays at -1.
		if(centerPointList[_index].GetComponent<stepLimit>().remainStep>=0){
		centerPointList[_index].GetComponent<stepLimit>().remainStep--;
		centerPointList[_index].GetComponent<stepLimit>().freshLimitSign();
		}

		if(centerPointList[_index].GetComponent<stepLimit>().remainStep<0){
			return false;
		}else{
			return true;
		}
	}


	private IEnumerator windmillDoMove(){
		// Automatic turns walk every box in order and turn the hexagon of each box whose
		// windmillBool is set, waiting 0.55 s before and after each turn; no steps are spent. Taps
		// stay blocked the whole time, and a win ends the walk early.
		StartCoroutineStoped=false;
		int i_point=0;
		while(i_point<Triangle_Point[DifficultyType]-1){

			if(centerPointList[i_point].GetComponent<stepLimit>().windmillBool){
			
			centerPointList[i_point].GetComponentInChildren<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.55f);
			triangle_6th(i_point);
			triangleMovment();
			checkGameState();
			if(GameWinPre==1){StartCoroutineStoped=true; yield break;}
			yield return new WaitForSeconds(0.55f);


			}
			i_point++;
		}
		
		StartCoroutineStoped=true;
	}
    #endregion
    // Update is called once per frame
    void Update()
    {

               //关卡计时用
       usedTotalTime = usedTotalTime + Time.deltaTime;
		#region    鼠标操作区域
		   // The tutorial level 0 ignores taps; its turns come from preColorTeach through the else
		   // branch, which also runs on frames without a press.
		   if (Input.GetMouseButtonDown(0)&&magicLevel!=0)
      {

        // The added z of 10 gives ScreenToWorldPoint a depth of 10 units in front of the camera.
        Vector3 mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0,0,10));
        for (ClickTrianglePoint_index = 0; ClickTrianglePoint_index < Triangle_Point[DifficultyType-1]; ClickTrianglePoint_index++)
        {
         
          // Points are stored in local space, so the object's position is added before comparing;
          // the hit radius is 0.45 scaled by the grid size, so it is 0.45 when triangleLeth is
          // 1.4.
          float dis = Vector3.Distance(mpos,trianglePointList[ClickTrianglePoint_index]+transform.position);
          // The conditions are checked in order, so centerRemainShow spends a step only when the
          // tap is close enough, the game is not won and the windmill coroutine is not running.
          if(dis< 0.45f*triangleLeth/triangleBaseLeth&&GameWinPre==0&&StartCoroutineStoped&&centerRemainShow(ClickTrianglePoint_index))
          {
                triangle_6th(ClickTrianglePoint_index);
				triangleMovment();
       //----游戏胜利判断，移在triangleMovment方法的后面
                checkGameState();
                // The count is raised after checkGameState, so the first even count, and with it
                // the first windmill run and state-6 action, comes on the second tap.
                clickTimeCount += 1;
                gameTypeChangeStyle();

          MainUIControl.gamePlayUI.GetComponent<gamePlayUI>().clickShow();
                //每两次点击一次的模式特有
                if(clickTimeCount%2==0 &GameWinPre==0){
             	 StartCoroutine(windmillDoMove());
				}
             // Only the first point in range is turned per press.
             break;
          }         
        }

      } else if (preColorTeach.stepIt){
        // Runs teachStep, clears stepIt so it runs only once, then calls creatPointTeach_02.
        teachStep(preColorTeach.steps);
        preColorTeach.stepIt=false;
        preColorTeach.creatPointTeach_02();
      }
        #endregion

       #region 游戏六块三角形移动效果
      // Each frame moves the six turning triangles 5 units per second toward their new slot
      // centroids and, with skin 0, rotates them toward their slot angle at 1600° per second.
      if (triangleChosedIndex.Count > 0)
      {
        for (int i = 0; i < 6; i++)
        {
          if (triangleChosedIndex.Count == 0) { break; }
          int i_position_numble = triangleChosedIndex[i % 6].GetComponentInChildren<triangleSelf>().triangle_position_numble;
          triangleChosedIndex[i].transform.localPosition = Vector3.MoveTowards(
					triangleChosedIndex[i].transform.localPosition, trianglePositionList[triangleChosedIndex[i].GetComponentInChildren<triangleSelf>().triangle_position_numble - 1], 5f * Time.deltaTime);
				if(skinCellUI.usedSkinPlankey==0){
					triangleChosedIndex[i].transform.localRotation = Quaternion.RotateTowards(triangleChosedIndex[i].transform.rotation, new Quaternion(0, 0, Mathf.Sin((float)(i_position_numble - 1)/2 * 60 * Mathf.PI / 180), Mathf.Cos((float)(i_position_numble - 1)/2 * 60 * Mathf.PI / 180)),  Time.deltaTime * 1600);
				
				}
          
        }

        // When the first triangle reaches its centroid, the list is cleared and none of the six is
        // moved any further.
        if (triangleChosedIndex[0].transform.localPosition == trianglePositionList[triangleChosedIndex[0].GetComponentInChildren<triangleSelf>().triangle_position_numble - 1])
        {          
          triangleChosedIndex.Clear();
        }

      }
        #endregion
    }

  #region 教学引导区域
  private void teachStep(int _step)
  {
        // Makes the same turn as a tap, but with no step cost, no windmill and no UI update.
        triangle_6th(_step);
				triangleMovment();
       //----游戏胜利判断，移在triangleMovment方法的后面
        checkGameState();
        clickTimeCount += 1;
  }
#endregion
    #region 游戏玩法区域
      private  void triangle_6th(int point_index)
      {
        // Triangles still sliding from the last turn are set down in their slots first.
        foreach (GameObject t in triangleChosedIndex) { onCompleteTween(t, trianglePositionList[t.GetComponentInChildren<triangleSelf>().triangle_position_numble - 1]); }
        if (triangleChosedIndex.Count > 0) { triangleChosedIndex.Clear(); }
        for  (int i = 0; i < 6; i++)
        {
         triangleChosedIndex.Add(triangleList[pointCSV.getInt(point_index + 1, i + 6)]);
        }
      }
      public void triangleMovment()
      {
        // Moves each of the six chosen triangles one place: triangle i takes the slot of triangle
        // i+1 and the last takes the first one's old slot, so slots 4,5,6,10,11,12 become
        // 5,6,10,11,12,4 for the same objects. Each move rewrites triangleList at that slot and
        // refreshes the triangle's data.
        for (int i = 0; i < 6; i++)
        {
          if (triangleChosedIndex.Count == 0) { break; }
          // Saved now because triangleInfo at i=0 moves triangle 0 to the next slot, losing the
          // value the last triangle needs.
          if (i == 0) { i_position_numble_0 = triangleChosedIndex[0].GetComponentInChildren<triangleSelf>().triangle_position_numble; }
          

          int swap_position = triangleChosedIndex[(i + 1) % 6].GetComponentInChildren<triangleSelf>().triangle_position_numble;

          if (i == 5) { triangleChosedIndex[i].GetComponentInChildren<triangleSelf>().triangle_position_numble = i_position_numble_0;
                       swap_position = i_position_numble_0;
          }
          //移除triangleList集合中的就集合
          triangleList.RemoveAt(swap_position - 1);
          //添加双方
          triangleList.Insert(swap_position - 1, triangleChosedIndex[i]);

          triangleInfo(swap_position, triangleChosedIndex[i]);
        }
    }

    /// <summary>
    /// 相应的一些消息
    /// </summary>
    /// <param name="i_position_numble">i_position_numble</param>
    /// <param name="clone">clone</param>
    void triangleInfo(int i_position_numble, GameObject clone)
    {
      // Records the triangle's 1-based slot, reads its three vertex indices from pointCSV row
      // i_position_numble, then calls neighbourhoodCreat; checkGameState later reads
      // triangle_neighbourhood as 1-based slots.
      clone.GetComponentInChildren<triangleSelf>().triangle_position_numble = i_position_numble;
      clone.GetComponentInChildren<triangleSelf>().triangle_position_point[0] = pointCSV.getInt(i_position_numble, 1);
      clone.GetComponentInChildren<triangleSelf>().triangle_position_point[1] = pointCSV.getInt(i_position_numble, 2);
      clone.GetComponentInChildren<triangleSelf>().triangle_position_point[2] = pointCSV.getInt(i_position_numble, 3);
      clone.GetComponentInChildren<triangleSelf>().neighbourhoodCreat();
    }

    private int colorSet()
    {
      // Draws a random color below colorShowInNormal and keeps it if no color then exceeds
      // ceil(24/colorShowInNormal), which is 4 for six colors; otherwise the pick is undone and
      // the next color is tried, wrapping around. Drawing 2 when color 2 already has 4 makes it 5,
      // so 2 is taken back and 3 is tried. The loop ends only once a color with room is found,
      // which six colors allow for 24 triangles.
      int ColorCountCheck = 0;
      int colorSetSelf = UnityEngine.Random.Range(0, colorShowInNormal);
    int  _colorLimitMax=Mathf.CeilToInt(24f/colorShowInNormal);
        do {

            colorCount(colorSetSelf);
            ColorCountCheck = 0;
            for (int i = 0; i < colorShowInNormal; i++)
            {
        //修改达到最多之后要跳转的处理值，通常变加
              if (colorCountList[i] > _colorLimitMax)
              {
                colorBack(colorSetSelf);
                colorSetSelf=(colorSetSelf + 1)%colorShowInNormal;
                break;
              }
               else { ColorCountCheck++; }
            }
        } while (ColorCountCheck < colorShowInNormal);
         return colorSetSelf;
    }
    /// <summary>
    ///    //先验颜色的统计Send
    /// </summary>
    /// <param name="i_color">i_color</param>
    public void colorCount(int i_color)
    {
      colorCountList[i_color] = colorCountList[i_color]+1;
    }
    public void colorBack(int i_color)
    {
      colorCountList[i_color] = colorCountList[i_color] - 1;
    }
    /// <summary>
    /// 进行六面颜色检测，是不是符合规则
    /// </summary>
    void checkGameState()
    {
      // For each color 0 to 5, grows one region from the first triangle of that color in slot
      // order and stores its size; a color whose triangles all touch gets a size equal to its
      // tally in colorCountList.
      colorCountIntime = new int[colorImageNumble];
        for (int i = 0; i < 6; i++)
      {
        //检验同样的颜色是不是紧挨着，是的话能形成一个区域
          List<int> pushlist = new List<int>();
          List<int> colorlist = new List<int>();
          for (int i_p = 0; i_p < Triangle_Numble[DifficultyType]; i_p++)
          {
            // Only the first match is used: the break below leaves the scan once that triangle's
            // neighbours are taken.
            if (i == triangleList[i_p].GetComponentInChildren<triangleSelf>().triangle_color)
            {

              colorCountIntime[i]++;
              for (int j = 0; j < 3; j++)
              {
                // Neighbour values of 0 or above the triangle count are skipped; all other values
                // are 1-based slots.
                if (triangleList[i_p].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j] == 0 || triangleList[i_p].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j] > Triangle_Numble[DifficultyType]) { continue; }

                if (i == triangleList[triangleList[i_p].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j] - 1].GetComponentInChildren<triangleSelf>().triangle_color)
                  {
                    colorCountIntime[i]++;
                    pushlist.Add(triangleList[triangleList[i_p].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j] - 1].GetComponentInChildren<triangleSelf>().triangle_position_numble - 1);
                      // colorlist records triangles whose neighbours have been checked, and
                      // pushlist records triangles found in the region that are still to be
                      // checked.
                      colorlist.Add(i_p);
                    }                     
                }
            break;
            }
          }

        //颜色是否换范围总和
         //如果相等就画线操作
          for (int i_push = 0; i_push < pushlist.Count; i_push++) {
            for (int j_p = 0; j_p < 3; j_p++)
            {
            
              if (triangleList[pushlist[i_push]].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j_p] == 0 || triangleList[pushlist[i_push]].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j_p] > Triangle_Numble[DifficultyType]) { continue; }
                        // Because triangleList is in slot order, this is the neighbour's slot
                        // minus one.
                        int neighbourIndex = triangleList[triangleList[pushlist[i_push]].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j_p] - 1].GetComponentInChildren<triangleSelf>().triangle_position_numble - 1;

              if (!colorlist.Contains(neighbourIndex) 
              &&!pushlist.Contains(neighbourIndex) 
              &&i == triangleList[triangleList[pushlist[i_push]].GetComponentInChildren<triangleSelf>().triangle_neighbourhood[j_p] - 1].GetComponentInChildren<triangleSelf>().triangle_color)
              {
                 
                       colorCountIntime[i]++;
                        pushlist.Add(neighbourIndex);
                        colorlist.Add(pushlist[i_push]);
                   
              }              
            }
          }

      } 
      
      // Links are refreshed after every check, whether or not the game is won.
      drawLineIfChain(true);
      //谁是赢家修复
        for (int i = 0; i < colorCountList.Length; i++)
        {
          

          // Colors with no triangles compare 0 with 0 and count as complete; color 6 is never
          // measured, so it counts only if no triangle was tallied with it. Nine triangles of
          // color 1 split into groups of 5 and 4 give a region of 5 or 4, not 9, so entry 1
          // becomes 0.
          if(colorCountList[i]==colorCountIntime[i]){
            colorWinner[i]=1;
          }else{colorWinner[i]=0;
          }
        }
      //赢了以后的动画输出区域
      showWinner(GameWinType);
    }


    /// <summary>
    /// 某种颜色全部连通时，播放该颜色三角形的粒子效果
    /// </summary>
    private void showEffectIfOneColorComplete()
    {
      // Only colors 0 to 5 are checked, matching checkGameState.
      for (int i = 0;i<6;i++)
      {
        if(colorWinner[i]==1)
        {
          foreach(GameObject t in triangleList)
          {
            if(t.GetComponent<triangleSelf>().triangle_color==i)
            {
                t.GetComponent<triangleSelf>().showParticle.Play();
            }
          }
          
        }
      }
      
    }

    private void drawLineIfChain(bool _bool){
		// With true, a link is shown in its color when both of its slots hold the same
		// non-negative color, and hidden otherwise; with false, every link is hidden. Nothing
		// happens before loadChainData has created the links.
		if(triangleLineChainList.Count>0){
		for(int i=0;i<TriangleChain_Numble[DifficultyType];i++){	
			if(_bool){
			if(triangleList[triangleLineChainList[i].GetComponent<triangleLineChain>().chainTraingle01-1].GetComponent<triangleSelf>().triangle_color
				==triangleList[triangleLineChainList[i].GetComponent<triangleLineChain>().chainTraingle02-1].GetComponent<triangleSelf>().triangle_color
				&&triangleList[triangleLineChainList[i].GetComponent<triangleLineChain>().chainTraingle01-1].GetComponent<triangleSelf>().triangle_color>=0
				
				)
			{
				triangleLineChainList[i].SetActive(true);
				triangleLineChainList[i].GetComponent<triangleLineChain>().setSprite(
					triangleList[triangleLineChainList[i].GetComponent<triangleLineChain>().chainTraingle02-1].GetComponent<triangleSelf>().triangle_color);
			}else{
				triangleLineChainList[i].SetActive(false);
			}

			}
			else{
				triangleLineChainList[i].SetActive(false);
			}
		}
		}
	}


    /// <summary>
    ///  rotation
    /// </summary>
    private void callAnimationIfWin()
    {
      // Lines are hidden first, then every triangle spins endlessly while moving to the centre
      // over 2 seconds; only the first triangle's move calls oncomplete01, so the finish runs
      // once.
      drawLineIfChain(false);
    for (int i = 0; i< Triangle_Numble[DifficultyType]; i++)
    {
      triangleList[i].transform.DORotate(new Vector3(0, 0, 360), 2, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
      var collapse = triangleList[i].transform.DOLocalMove(Vector3.zero, 2);
      if (i == 0) collapse.OnComplete(oncomplete01);
    }
  }
    void oncomplete01()
    {
      // Turns looping on for the finish effect, plays it at the origin, hides the triangles and
      // starts the win panel.
      finishEffect.transform.position = Vector3.zero;
	  particleLoopChange(true);
      finishEffect.Play();
      for (int i = 0; i < Triangle_Numble[DifficultyType]; i++)
      {
		triangleList[i].SetActive(false);
      }

      StartCoroutine(MainUIControl.gamePlayUI.GetComponent<gamePlayUI>().showWinPanel());
    }

        /// <summary>
        /// 游戏第一次进入的 引导过程
        /// </summary>
    private IEnumerator  startShow() 
    {
			// Only the tutorial win acts here: after 5 seconds the win flag is cleared, startEver
			// is set so dataFixPre stops forcing level 0, magicLeveling is set to 1 if missing,
			// the game is started and the effect stops looping.
			if (GameWinPre == 1&&magicLevel==0) {
				yield return new WaitForSeconds(5);
				GameWinPre = 0;
				
				PlayerPrefs.SetInt("startEver",1);
				if(!PlayerPrefs.HasKey("magicLeveling")){
					PlayerPrefs.SetInt("magicLeveling",1);
				}

				preColorTeach.startGame();
				particleLoopChange(false);
			}
		
    }

       /// <summary>
       /// Sets every child system to loop or not.
       /// </summary>
       public static void particleLoopChange(bool _loop){
					// GetComponentsInChildren includes finishEffect's own system, so every system
					// in the effect gets the same setting.
					ParticleSystem[] p=finishEffect.GetComponentsInChildren<ParticleSystem>();
					foreach(ParticleSystem t in p){
						t.loop=_loop;

					}
			} 
    //第3种模式特有方法
    //判断第前5个三角形颜色是不是各不相同
    private bool triangle0_5isDifferent()
    {
      // Compares the triangles in slots 1 to 6 in pairs, 15 pairs in all, and fails on the first
      // equal pair; holes with the same negative value also count as equal.
      for (int i=0;i<6;i++)
      {
        for (int j = i + 1; j < 6; j++)
        {
          if (triangleList[i].GetComponent<triangleSelf>().triangle_color == triangleList[j].GetComponent<triangleSelf>().triangle_color)
          {
            return false;
          }
        }
      }
      return true;
    }


		private void winForHidePointFix(){
			// Hides every step box once the game is won.
			foreach(GameObject t in centerPointList){
				t.SetActive(false);
			}
		}
    /// <summary>
    /// 游戏类型为三种 0,1,2  胜利方式不同
    /// </summary>
    /// <param name="gametype_win">gametype_win</param>
    void showWinner(int gametype_win)
    {      switch (gametype_win)  //根据游戏胜利方式 为 0,1,2 三种
            
            {
				// Every case needs all colors complete and GameWinPre still 0, and sets it to 1 at
				// once, so later checks in the same round do nothing.
				case 0:
				#region --    case = 0   正常判断胜利
				if (colorChainGet()&&GameWinPre == 0) {
					GameWinPre = 1;
					// Only case 0 starts startShow, which acts only on the tutorial level.
					StartCoroutine(startShow());
					GetComponentInChildren<AudioSource>().Play();
					showEffectIfOneColorComplete();
					winForHidePointFix();
					// The 3-second delay lets the sound and the color particles play before the
					// triangles collapse.
					Invoke("callAnimationIfWin", 3);
				}
				#endregion
				break;

				case 1:
				#region   case=1   模式一：判断胜利条件不同，后面秒表时间要存储
				// Type 1 also requires slots 1 to 6 to hold six different colors.
				if (colorChainGet()&&GameWinPre == 0 && triangle0_5isDifferent())
				{
				GameWinPre = 1;
				GetComponentInChildren<AudioSource>().Play();
				showEffectIfOneColorComplete();
				// The round time is copied to the static markUsedTotalTime in types 1 and 2 only.
				markUsedTotalTime=usedTotalTime;
				winForHidePointFix();
				Invoke ("callAnimationIfWin", 3);
				}
				#endregion

				break;

				case 2:
				#region    case=2   正常判断胜利，并存储用时
				if (  colorChainGet() && GameWinPre == 0)
				{
				GameWinPre = 1;
				GetComponentInChildren<AudioSource>().Play();
				showEffectIfOneColorComplete();
				markUsedTotalTime=usedTotalTime;
				winForHidePointFix();
				Invoke ("callAnimationIfWin", 3);
				}
				#endregion
				break;

				default:
					break;
			}
    }
		private bool colorChainGet(){
					// True only when all seven colorWinner entries are 1.
					foreach (int i in colorWinner){
					if (i != 1){
						return false;
						}
					}
					return true;
		}
		private void turnOnColorEffect(bool _bool,int _color){
		}

		/// <summary>
		///  游戏类型为第6种是需给游戏类型加料
		/// </summary>
		private void gameTypeChangeStyle(){
			// On even click counts, one randomly chosen color-6 triangle runs
			// stateFunction_state6; checkGameState then runs after every tap, a second time after
			// the call in Update.
			if(clickTimeCount%2==0 && triangleListforState6.Count>0)
			{
				triangleListforState6[UnityEngine.Random.Range(0,triangleListforState6.Count)].GetComponent<triangleSelf>().stateFunction_state6();

			}
            checkGameState();
		}
    #endregion


}

/*
 * On start, this records a first-run time, loads three CSV tables and builds localized skin and
 * present names from fixed language rows. If the "startEver" preference is absent, it builds a
 * teaching matrix and places step tips on its points; otherwise it goes straight to startGame. A
 * tip click sets the static stepIt and steps fields through stepTipClick. Every left click also
 * spawns a short particle burst at the pointer.
 */
using UnityEngine;
using System.Collections.Generic;

public class preColorTeach : MonoBehaviour {

	public GameObject hitPoint;


	public static bool stepIt;
	public static int steps;
	public static int stepsDone;

	public GameObject _teachUI;

	public GameObject _uiMain;
	public static GameObject _uiMainST;

	public GameObject LoadMatix_6_object;
	public static GameObject stepImage02;
	private GameObject clone_matrix_2color;

	public static CSV languageCSV;
	public static CSV magicLevelCSV;
	public static CSV colorPlanCSV;
	public static Dictionary<int, string>SkinNameToString;
	public static Dictionary<int, string>NewPresentToString;
	// Use this for initialization
	void Start () {

		if(!PlayerPrefs.HasKey("savingAdShowTime"))
		{
			// The file time is a long count of 100 ns ticks, kept as a string because PlayerPrefs
			// has no long type; it is written only when the key is missing.
			PlayerPrefs.SetString("savingAdShowTime",System.DateTime.UtcNow.ToFileTimeUtc().ToString());
		}


		// Must run before the dictionaries below, since they read languageCSV.
		languageIni();
		// Keys 0–5 map to language rows 2–7, and the present names below map to rows 50–55. Both
		// dictionaries are rebuilt on every Start, so Add never meets a duplicate key.
		SkinNameToString = new Dictionary<int, string>();
		SkinNameToString.Add(0, languageCSV.getStringByString(2,languageText.GetApplicationSystemLanguage().ToString()));
		SkinNameToString.Add(1, languageCSV.getStringByString(3,languageText.GetApplicationSystemLanguage().ToString()));
		SkinNameToString.Add(2, languageCSV.getStringByString(4,languageText.GetApplicationSystemLanguage().ToString()));
		SkinNameToString.Add(3, languageCSV.getStringByString(5,languageText.GetApplicationSystemLanguage().ToString()));
		SkinNameToString.Add(4, languageCSV.getStringByString(6,languageText.GetApplicationSystemLanguage().ToString()));
		SkinNameToString.Add(5, languageCSV.getStringByString(7,languageText.GetApplicationSystemLanguage().ToString()));
		NewPresentToString = new Dictionary<int, string>();
		NewPresentToString.Add(0, languageCSV.getStringByString(50,languageText.GetApplicationSystemLanguage().ToString()));
		NewPresentToString.Add(1, languageCSV.getStringByString(51,languageText.GetApplicationSystemLanguage().ToString()));
		NewPresentToString.Add(2, languageCSV.getStringByString(52,languageText.GetApplicationSystemLanguage().ToString()));
		NewPresentToString.Add(3, languageCSV.getStringByString(53,languageText.GetApplicationSystemLanguage().ToString()));
		NewPresentToString.Add(4, languageCSV.getStringByString(54,languageText.GetApplicationSystemLanguage().ToString()));
		NewPresentToString.Add(5, languageCSV.getStringByString(55,languageText.GetApplicationSystemLanguage().ToString()));

		// A static copy lets the static startGame reach the main UI.
		_uiMainST=_uiMain;
		if(!PlayerPrefs.HasKey("startEver"))
		{
			stepsDone = 0;
			//creat Matrix
			clone_matrix_2color= Instantiate(LoadMatix_6_object);
			// startGame finds this object by the name "Matrix_clone" to destroy it, so the two
			// strings must match.
			clone_matrix_2color.name="Matrix_clone";
			clone_matrix_2color.GetComponent<creatTriangle>().dataFixPre(0,0,0,1);


			// Gives the matrix 3 seconds before the first tip appears; the call is by name.
			Invoke("creatPointTeach_01", 3f);

		}
		else
		{
			startGame();
		}


	}

	void languageIni()
	{
		languageCSV = new CSV();
		languageCSV.loadFileFromPre( (TextAsset)Instantiate( Resources.Load( "data/language", typeof(TextAsset) ) ) );

		magicLevelCSV = new CSV();
		magicLevelCSV.loadFileFromPre( (TextAsset)Instantiate( Resources.Load( "data/magicLevel", typeof(TextAsset) ) ) );

		colorPlanCSV = new CSV();
		colorPlanCSV.loadFileFromPre( (TextAsset)Instantiate( Resources.Load( "data/colorPlan", typeof(TextAsset) ) ) );

	}


	public static void startGame()
	{
		_uiMainST.GetComponent<MainUIControl>().iniStartGameUI();
		if(GameObject.Find("Matrix_clone"))
		{
			// The 3 second delay keeps the matrix visible briefly while the game UI starts.
			Destroy(GameObject.Find("Matrix_clone").gameObject, 3f);
		}

		if(creatTriangle.finishEffect)
		{
			creatTriangle.particleLoopChange(false);
		}
	}

	void creatPointTeach_01()
	{
		var stepTip = (GameObject)Instantiate(Resources.Load("prefab/stepTipImage",typeof(GameObject)));

		// The first tip sits on point 2 and reports step 2 when clicked; stepsDone becomes 1.
		stepTip.transform.position=creatTriangle.trianglePointList[2];
		stepTip.GetComponent<stepTipClick>().stepIndeed=2;
		stepsDone =1;
	}

	public static void creatPointTeach_02()
	{
		stepsDone++;
		// Starting from 1, the calls raise stepsDone to 2 and then 3, and each places a tip on
		// point 4. From the call that reaches 4 onward, nothing is spawned.
		if(stepsDone<=3)
		{

			var stepTip = (GameObject)Instantiate(Resources.Load("prefab/stepTipImage",typeof(GameObject)));

			stepTip.transform.position=creatTriangle.trianglePointList[4];
			stepTip.GetComponent<stepTipClick>().stepIndeed=4;
		}
	}





	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)){
			
			var hitP=Instantiate(hitPoint);
			// Subtracting (0,0,-1) sets the screen z to 1, so the hit point lands one unit in
			// front of the camera.
			hitP.transform.position=Camera.main.ScreenToWorldPoint(Input.mousePosition-new Vector3(0f, 0f,-1));
			hitP.GetComponent<ParticleSystem>().Play();
			Destroy(hitP, .4f);

		}	





	}
}

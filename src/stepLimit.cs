/*
 * The component shows a puzzle's step limit as up to six coloured pips, switches on mode icons,
 * and plays a voice clip. iniStepLimit decodes a limit value, where negative codes pick a mode,
 * into flags and remainStep. freshLimitSign then redraws the pips from those fields and always
 * plays a sound. Start hides every pip until the first redraw.
 */
using UnityEngine;
using DG.Tweening;

public class stepLimit : MonoBehaviour {

	public int remainStep;
	/// <summary>
	/// freshLimitSign indexes the pip renderers from 0 to 5, so stepLimietObject needs at least six
	/// SpriteRenderers.
	/// </summary>
	private const int maxShowRemainStep = 6;

	public int indexOfSound;

	public bool neverShow;
	// true for onece took, unlimited;

	public int stepState;
	public bool antiClockBool;
	public bool windmillBool;
	public bool forbidBool;

	//the three steps show
	public GameObject stepLimietObject;

	public GameObject windmillObject;
	public GameObject antiClockObject;
	public GameObject forbidAtTimeObject;
	public GameObject anticWindmillObject;

	// Use this for initialization
	void Start () {

		foreach(SpriteRenderer sr in stepLimietObject.GetComponentsInChildren<SpriteRenderer>())
		{
			sr.enabled = false;
		}
	}
		
	// Update is called once per frame
	void Update () {
	
	}

	public void freshLimitSign()
	{
		// Pips are drawn only for counts from 0 to 6. For example, 4 gives pips 0–3 green and 4–5
		// grey, while 499 leaves the pips as they were.
		if(remainStep <= maxShowRemainStep && !neverShow && remainStep>=0)
		{
			for(int k = 0; k<remainStep;k++)
			{
				stepLimietObject.GetComponentsInChildren<SpriteRenderer>()[k].enabled = true;
				stepLimietObject.GetComponentsInChildren<SpriteRenderer>()[k].color = new Color(0.6f,0.9f,0.2f,1f);

			}
			for(int k = remainStep; k<maxShowRemainStep;k++)
			{
				stepLimietObject.GetComponentsInChildren<SpriteRenderer>()[k].enabled = true;
				stepLimietObject.GetComponentsInChildren<SpriteRenderer>()[k].color = Color.grey;
			}
		}


		else if(neverShow)
		{
			foreach(SpriteRenderer sr in stepLimietObject.GetComponentsInChildren<SpriteRenderer>())
			{
				sr.enabled = false;
			}
		}
		playVoise();
	}

	public void iniStepLimit(int _remainStep)
	{
		// -1 means unlimited and -501 to -504 pick special modes; any other value is a plain step
		// count. The codes -503 and -504 leave remainStep unchanged.
		switch(_remainStep)
		{
		case -1: //unlimit
			remainStep = 0;
			neverShow = true;
			break;
		case -501: //windmill
			windmillBool = true;
			windmillObject.SetActive(true);
			remainStep =499;
			neverShow = false;
			break;
		case -502: //anticlock
			antiClockObject.SetActive(true);
			antiClockBool = true;
			remainStep =499;
			neverShow = false;

			break;
		case -503: // forbidAt time
			forbidAtTimeObject.SetActive(true);
			forbidBool = true;
			neverShow = false;
			break;
		case -504: // anticlock windmill
			anticWindmillObject.SetActive(true);
			// FastBeyond360 makes one full turn over 2 seconds instead of treating 360° as no
			// rotation.
			anticWindmillObject.transform.DOLocalRotate(new Vector3(0f,0f,360f), 2f, RotateMode.FastBeyond360);
			antiClockBool = true;
			windmillBool = true;
			neverShow = false;
			break;
		default:
			remainStep = _remainStep;
			neverShow = false;
			break;
		}
	}

	public void playVoise()
	{
		// Indexes 0–6 are kept, and anything larger is replaced by Random.Range(0,6), which gives
		// 0 to 5.
		if(indexOfSound>6)
		{
			indexOfSound = Random.Range(0,6);
		}

		GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/"+indexOfSound.ToString(),typeof(AudioClip));
		GetComponent<AudioSource>().volume = 0.4f;
		GetComponent<AudioSource>().Play();
	
	}

}

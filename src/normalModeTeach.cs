/*
 * Each time the object is enabled, this runs a two-part teaching animation. The two example
 * figures are kept in static fields, so they are made only once and shared by every instance, and
 * later enables reuse them. The first figure's children fly in from random points above the scene.
 * Each of those tweens then starts a second, delayed set of tweens toward the origin. After 5.5
 * seconds the first figure is hidden and the second one's children tween out from the origin.
 */
using UnityEngine;
using DG.Tweening;

public class normalModeTeach : MonoBehaviour {

	public GameObject _01example;
	public GameObject _02example;

	public static GameObject _01show;
	public static GameObject _02show;


	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		// Create the examples or take colorful figure on.
		if(!_01show)
		{
			// Created only on the first enable; the Unity null check also recreates both figures
			// if the first one was destroyed.
			_01show = Instantiate(_01example);
			_01show.transform.localScale = Vector3.one;
			_01show.transform.position = Vector3.zero;

			_02show = Instantiate(_02example);
			_02show.transform.localScale = Vector3.one;
			_02show.transform.position = Vector3.zero;
		}
		// A later enable starts again from the first show.
		_01show.SetActive(true);
		_02show.SetActive(false);


		playTheShow01_0();
		invokePlayTheShow02();

	}

	void playTheShow01_0()
	{
		// Index 0 of GetComponentsInChildren is the root's own transform, so starting at 1 moves
		// only the child parts.
		for(int k=1;k<_01show.GetComponentsInChildren<Transform>().Length;k++)
		{
			
			// From() makes the random point the start and the child's current position the end,
			// e.g. from (2.1, 6.3, 0) back to where it sits.
			_01show.GetComponentsInChildren<Transform>()[k].DOMove(new Vector3(Random.Range(-3.5f,3.5f), Random.Range(5.5f,8f),0f), 2.2f,
			                                                       false).From().SetEase(Ease.OutSine).OnComplete(playTheShow01_1);
		}
	}
	void playTheShow01_1()
	{
		for(int k=1;k<_01show.GetComponentsInChildren<Transform>().Length;k++)
		{
			_01show.GetComponentsInChildren<Transform>()[k].DOMove(Vector3.zero, 2.5f,
			                                                       false).SetDelay(1.2f).SetEase(Ease.Linear);
		}
	}
	void playTheShow02_0()
	{
		// Skips the swap if the first figure has been destroyed in the 5.5 seconds since it was
		// scheduled.
		if(_01show)
		{
			_01show.SetActive(false);

			_02show.SetActive(true);
			for(int k=1;k<_02show.GetComponentsInChildren<Transform>().Length;k++)
			{
				_02show.GetComponentsInChildren<Transform>()[k].DOMove(Vector3.zero, 2.5f, false).From().SetEase(Ease.Linear);

			}
		}
	}
	void invokePlayTheShow02()
	{
		// The method is looked up by its string name, so renaming playTheShow02_0 stops the second
		// show without any compile error.
		Invoke("playTheShow02_0", 5.5f);

	}






	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Fades this object forever: Start runs a coroutine that tweens alpha toward a target over `time`
 * seconds, waits out that tween, then picks the next target.
 */
using UnityEngine;
using System.Collections;

public class AlphAnimCtrl : MonoBehaviour {

    public float alpha = .3f;
    public float time = 2f;
    public float interAlpha = 0.3f;

	// Use this for initialization
	void Start () {
        StartCoroutine(StartAnimation());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private IEnumerator StartAnimation()
    {
        while (true)
        {
            TweenAlpha.Begin(this.gameObject, time, alpha);
            yield return new WaitForSeconds(time);
            // Any target other than exactly 1 becomes 1, and 1 becomes interAlpha, so the defaults
            // give targets of 0.3, 1, 0.3, 1 and so on.
            alpha = alpha == 1f ? interAlpha : 1f;
        }
    }
}

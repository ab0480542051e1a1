/*
 * Walks the object this component is on along a stored path, with a scale pulse at each step.
 * Start puts it on the first stored player position, then a coroutine tweens it through the first
 * ten path points. Each tween lasts 0.5 s and the next starts 0.7 s later, so every move settles
 * before the next. Both movement paths call Anim, which builds a new legacy clip each time, so the
 * target needs an Animation component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class AIUtilities : MonoBehaviour {
 
	void Awake () {
		
	}
 
	void Start () {
        // Reads GlobalStorage.instance, so that storage must be filled before this Start runs.
        transform.position = GlobalStorage.instance.playerPositions[0][0];
        // Ten steps, so playersPathPositions[0] needs at least ten entries.
        StartCoroutine(MoveAndScale(10, this.gameObject));
    }
 
    public void MoveWithScale(GameObject gameobjectToMove, Vector3 startPos , Vector3 stopPos)
    {
        gameobjectToMove.transform.position = startPos;
        LeanTween.move(gameobjectToMove, stopPos, 0.5f).setEase(LeanTweenType.linear);
        Anim(gameobjectToMove);
    }
 
 
    IEnumerator MoveAndScale( int _positionCount, GameObject _gameObject)
    {
        for (int i = 0; i < _positionCount; i++)
        {
            LeanTween.move(_gameObject, GlobalStorage.instance.playersPathPositions[0][i], 0.5f).setEase(LeanTweenType.linear);
            // The pulse always plays on this object, even when _gameObject is a different object.
            Anim(this.gameObject);
            yield return new WaitForSeconds(0.7f);
        }
    }
 
    public void _CreateAnimation(GameObject _Go)
    {
        // Offsets are relative to the current scale, unlike Anim, which uses fixed values.
        var previousScale = _Go.transform.localScale;
        Animation anim = _Go.GetComponent<Animation>();
        // Each axis grows from its own scale by 0.3 over 0.25 s and is back to it at 0.5 s.
        AnimationCurve scaleCurveX = AnimationCurve.Linear(0, previousScale.x, 0.25f, previousScale.x + 0.3f);
        AnimationCurve scaleCurveY = AnimationCurve.Linear(0, previousScale.y, 0.25f, previousScale.y + 0.3f);
        scaleCurveX.AddKey(0.5f, previousScale.x);
        scaleCurveY.AddKey(0.5f, previousScale.y);
 
        AnimationClip animationClip = new AnimationClip();
        animationClip.legacy = true;
 
        animationClip.SetCurve("", typeof(Transform), "localScale.x", scaleCurveX);
        animationClip.SetCurve("", typeof(Transform), "localScale.y", scaleCurveY);
 
 
        anim.AddClip(animationClip, "test");
        anim.Play("test");
 
    }
 
    public void Anim(GameObject goAnim)
    {
        Animation anim = goAnim.GetComponent<Animation>();
 
        AnimationClip animationClip = new AnimationClip();
        animationClip.legacy = true;
        // The scale goes 0.8 → 1.2 → 0.8 over the same 0.5 s as one tween, so it ends at 0.8
        // whatever the scale was before.
        Keyframe[] keys = new Keyframe[3];
        keys[0] = new Keyframe(0.0f, 0.8f);
        keys[1] = new Keyframe(0.25f, 1.2f);
        keys[2] = new Keyframe(0.5f, 0.8f);
       
        AnimationCurve scaleCurve = new AnimationCurve(keys);
        animationClip.SetCurve("", typeof(Transform), "localScale.x", scaleCurve);
        animationClip.SetCurve("", typeof(Transform), "localScale.y", scaleCurve);
        anim.AddClip(animationClip, animationClip.name);
        anim.Play(animationClip.name);
 
    }
}

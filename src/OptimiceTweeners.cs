/*
 * Turns the position tween, scale tween and rotation on only while this renderer is visible to a
 * camera, and off while it is not. Awake looks for each of them on this object or its parents. The
 * rotation starts disabled when the object is active in the hierarchy, so nothing spins before the
 * renderer is first seen.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class OptimiceTweeners : MonoBehaviour {
	private TweenObjectPosition tweenPos;
	private TweenObjectScale tweenScale;
	private rotation rotation;

	private void Awake() {
		if (GetComponentInParent<TweenObjectPosition>()) {
			tweenPos = GetComponentInParent<TweenObjectPosition>();
		}
		else if (GetComponent<rotation>()) {
			tweenPos = GetComponent<TweenObjectPosition>();
		}

		if (GetComponentInParent<TweenObjectScale>()) {
			tweenScale = GetComponentInParent<TweenObjectScale>();
		}
		else if (GetComponent<rotation>()) {
			tweenScale = GetComponentInParent<TweenObjectScale>();
		}

		if (GetComponentInParent<rotation>()) {
			rotation = GetComponentInParent<rotation>();
		}
		else if (GetComponent<rotation>()) {
			rotation = GetComponent<rotation>();
		}

		if(gameObject.activeInHierarchy && rotation != null) {
			rotation.enabled = false;
        }
	}

	/// <summary>
	/// Unity sends this and OnBecameInvisible to objects that have a renderer, which is why a
	/// MeshRenderer is required here.
	/// </summary>
	private void OnBecameVisible() {
		if (tweenPos != null) { tweenPos.enabled = true; }

		if (tweenScale != null) { tweenScale.enabled = true; }

		if (rotation != null) { rotation.enabled = true; }
	}

	private void OnBecameInvisible() {
		if (tweenPos != null) { tweenPos.enabled = false; }

		if (tweenScale != null) { tweenScale.enabled = false; }

		if (rotation != null) { rotation.enabled = false; }
	}
}

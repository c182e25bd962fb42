// Stand-in for the iTween plug-in, written for this game's scripts from their calls: not iTween.
// Each call adds a tween component that the frame moves on: it waits its delay, takes its start value
// then, and reaches its target after its time; without a loop it ends exactly on the target and sends
// oncomplete. A tween that starts ends a running one of the same kind on its object; a call the same
// as a running one is dropped. Unknown keys are ignored.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only linear exists, and Apply always interpolates linearly whatever easetype is passed; in
	/// iTween, tweens ease with easeOutExpo unless told otherwise.
	/// </summary>
	public enum EaseType { linear }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	LoopType loop;
	bool running, ended, backwards, local;
	Vector3 from, to;
	float fromAlpha, toAlpha;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	public static void StopByName(GameObject target, string name) {
		foreach (iTween t in target.GetComponents<iTween>()) {
			if (name.Equals(t.args["name"])) {
				t.End();
			}
		}
	}

	static void Launch(GameObject target, string kind, Hashtable args) {
		foreach (iTween t in target.GetComponents<iTween>()) {
			if (!t.ended && t.kind == kind && Same(t.args, args)) {
				return;
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
		tween.local = args["islocal"] is bool && (bool)args["islocal"];
	}

	static float Number(Hashtable args, string key, float otherwise) {
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
	}

	static bool Same(Hashtable a, Hashtable b) {
		if (a.Count != b.Count) {
			return false;
		}
		foreach (DictionaryEntry e in a) {
			if (!b.ContainsKey(e.Key) || !object.Equals(e.Value, b[e.Key])) {
				return false;
			}
		}
		return true;
	}

	void Update() {
		if (ended) {
			return;
		}
		elapsed += Time.deltaTime;
		if (!running) {
			if (elapsed < delay) {
				return;
			}
			elapsed -= delay;
			Begin();
		}
		while (elapsed >= time && loop != LoopType.none && time > 0) {
			elapsed -= time;
			if (loop == LoopType.pingPong) {
				backwards = !backwards;
			}
		}
		if (elapsed >= time && loop == LoopType.none) {
			Apply(1f);
			End();
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			if (args["oncomplete"] is string) {
				receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		float p = elapsed / time;
		Apply(backwards ? 1f - p : p);
	}

	void Begin() {
		running = true;
		foreach (iTween t in GetComponents<iTween>()) {
			if (t != this && t.running && !t.ended && t.kind == kind) {
				t.End();
			}
		}
		switch (kind) {
			case "move":
				from = local ? transform.localPosition : transform.position;
				to = args["position"] is Transform ? ((Transform)args["position"]).position : (Vector3)args["position"];
				break;
			case "rotate":
				from = transform.eulerAngles;
				to = (Vector3)args["rotation"];
				break;
			case "scale":
				from = transform.localScale;
				to = (Vector3)args["scale"];
				break;
			case "shake":
				from = local ? transform.localPosition : transform.position;
				to = (Vector3)args["amount"];
				break;
			case "fade":
				// This stub fades by setting the alpha of SpriteRenderer.color on the object and
				// its children, starting from the first renderer's alpha. iTween's FadeTo changes
				// the colour of the renderers' materials instead.
				SpriteRenderer[] renderers = Renderers(transform);
				fromAlpha = renderers.Length > 0 ? renderers[0].color.a : 1f;
				toAlpha = Number(args, "alpha", 0f);
				break;
		}
	}

	static SpriteRenderer[] Renderers(Transform t) {
		List<SpriteRenderer> found = new List<SpriteRenderer>(t.gameObject.GetComponents<SpriteRenderer>());
		foreach (Transform child in t) {
			found.AddRange(Renderers(child));
		}
		return found.ToArray();
	}

	void Apply(float p) {
		switch (kind) {
			case "move":
				Place(Vector3.Lerp(from, to, p));
				break;
			case "rotate":
				transform.eulerAngles = from + (to - from) * p;
				break;
			case "scale":
				transform.localScale = Vector3.Lerp(from, to, p);
				break;
			case "shake":
				float left = 1f - p;
				Place(from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) * left);
				break;
			case "fade":
				foreach (SpriteRenderer sr in Renderers(transform)) {
					Color c = sr.color;
					c.a = Mathf.Lerp(fromAlpha, toAlpha, p);
					sr.color = c;
				}
				break;
		}
	}

	void Place(Vector3 v) {
		if (local) {
			transform.localPosition = v;
		} else {
			transform.position = v;
		}
	}

	void End() {
		ended = true;
		Destroy(this);
	}
}

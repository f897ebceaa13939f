// Stands in for the iTween plug-in: MoveTo/ScaleTo/RotateTo as a component on the object, advanced each frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutQuad,
		easeOutBack,
		easeOutExpo
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	enum Kind { Move, Scale, Rotate }

	Kind m_kind;
	Vector3 m_from, m_to;
	Vector3[] m_path;
	float m_time = 1f;
	EaseType m_ease = EaseType.easeOutExpo;
	LoopType m_loop = LoopType.none;
	bool m_isLocal, m_orientToPath;
	float m_elapsed;
	bool m_backward, m_done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd argument count silently drops the last value here, whereas iTween logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Hashtable a = Clean(args);
		iTween tween = Launch(target, Kind.Move, a);
		Transform t = target.transform;
		tween.m_from = tween.m_isLocal ? t.localPosition : t.position;
		if (a["path"] is Vector3[] path)
		{
			bool moveToPath = a["movetopath"] is bool b ? b : true;
			tween.m_path = new Vector3[path.Length + (moveToPath ? 1 : 0)];
			if (moveToPath) tween.m_path[0] = tween.m_from;
			path.CopyTo(tween.m_path, moveToPath ? 1 : 0);
		}
		else
		{
			tween.m_to = (Vector3)a["position"];
		}
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Hashtable a = Clean(args);
		iTween tween = Launch(target, Kind.Scale, a);
		tween.m_from = target.transform.localScale;
		tween.m_to = (Vector3)a["scale"];
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Hashtable a = Clean(Hash("rotation", rotation, "time", time));
		iTween tween = Launch(target, Kind.Rotate, a);
		tween.m_from = target.transform.eulerAngles;
		tween.m_to = rotation;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Finish();
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return a;
	}

	// A new tween of one kind replaces the running one of that kind on the same object.
	static iTween Launch(GameObject target, Kind kind, Hashtable a)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.m_kind == kind) old.Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		// Keys other than these, and the callers' position, path, movetopath and scale, are
		// ignored here; iTween also honours keys such as delay, speed and oncomplete.
		if (a["time"] != null) tween.m_time = Convert.ToSingle(a["time"]);
		if (a["easetype"] != null) tween.m_ease = a["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), a["easetype"].ToString(), true);
		if (a["looptype"] != null) tween.m_loop = a["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), a["looptype"].ToString(), true);
		tween.m_isLocal = a["islocal"] is bool local && local;
		tween.m_orientToPath = a["orienttopath"] is bool orient && orient;
		return tween;
	}

	void Finish()
	{
		m_done = true;
		Destroy(this);
	}

	void Update()
	{
		if (m_done) return;
		m_elapsed += Time.deltaTime;
		float p = m_time <= 0f ? 1f : Mathf.Clamp01(m_elapsed / m_time);
		Apply(Evaluate(m_backward ? 1f - p : p));
		if (p < 1f) return;
		if (m_loop == LoopType.pingPong)
		{
			m_backward = !m_backward;
			m_elapsed = 0f;
		}
		else
		{
			Finish();
		}
	}

	void Apply(float t)
	{
		Transform tr = transform;
		switch (m_kind)
		{
			case Kind.Scale:
				tr.localScale = Vector3.LerpUnclamped(m_from, m_to, t);
				break;
			case Kind.Rotate:
				tr.eulerAngles = new Vector3(Mathf.LerpAngle(m_from.x, m_to.x, t), Mathf.LerpAngle(m_from.y, m_to.y, t), Mathf.LerpAngle(m_from.z, m_to.z, t));
				break;
			default:
				Vector3 pos = m_path != null ? PathPoint(t) : Vector3.LerpUnclamped(m_from, m_to, t);
				if (m_isLocal) tr.localPosition = pos; else tr.position = pos;
				if (m_orientToPath && m_path != null && t < 1f)
				{
					Vector3 ahead = PathPoint(Mathf.Min(1f, t + 0.01f));
					tr.LookAt(m_isLocal && tr.parent != null ? tr.parent.TransformPoint(ahead) : ahead);
				}
				break;
		}
	}

	// Catmull-Rom curve through every point of the path.
	Vector3 PathPoint(float t)
	{
		int n = m_path.Length;
		if (n == 1) return m_path[0];
		float f = Mathf.Clamp01(t) * (n - 1);
		int i = Mathf.Min((int)f, n - 2);
		float u = f - i;
		// At each end this stub repeats the end point as the outer control point, whereas iTween
		// mirrors the neighbouring point past the end, so the curve bends differently near both
		// ends.
		Vector3 p0 = m_path[Mathf.Max(i - 1, 0)], p1 = m_path[i], p2 = m_path[i + 1], p3 = m_path[Mathf.Min(i + 2, n - 1)];
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}

	float Evaluate(float t)
	{
		switch (m_ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
			case EaseType.easeOutBack:
				float u = t - 1f;
				return 1f + 2.70158f * u * u * u + 1.70158f * u * u;
			default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		}
	}
}

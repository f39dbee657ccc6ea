// Stand-in for the iTween animation plug-in: MoveTo and ValueTo run on the engine's frame loop and call back through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
	public enum EaseType
	{
		easeInSine,
		easeInOutQuart
	}

	class Run
	{
		public GameObject target;
		public string method;
		public float time;
		public float elapsed;
		public EaseType ease;
		public Func<float, object> step;
		public string onupdate;
		public GameObject onupdatetarget;
		public string oncomplete;
		public GameObject oncompletetarget;
	}

	static readonly List<Run> runs = new List<Run>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// iTween logs an error and returns null for an odd number of arguments; here the unpaired
		// last item is dropped.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform transform = target.transform;
		Vector3 from = transform.position;
		Vector3 to = args["position"] is Vector3 ? (Vector3)args["position"] : from;
		float y = args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : to.y;
		Start(target, "MoveTo", args, p =>
		{
			transform.position = new Vector3(Lerp(from.x, to.x, p), Lerp(from.y, y, p), Lerp(from.z, to.z, p));
			return null;
		});
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]);
		float to = Convert.ToSingle(args["to"]);
		Start(target, "ValueTo", args, p => Lerp(from, to, p));
	}

	static void Start(GameObject target, string method, Hashtable args, Func<float, object> step)
	{
		runs.RemoveAll(r => r.target == target && r.method == method);
		Run run = new Run();
		run.target = target;
		run.method = method;
		run.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		// iTween falls back to a default ease when easetype is missing and also accepts an ease
		// name as a string; this stub requires one of its two EaseType values.
		run.ease = (EaseType)args["easetype"];
		run.step = step;
		run.onupdate = args["onupdate"] as string;
		run.onupdatetarget = args["onupdatetarget"] as GameObject ?? target;
		run.oncomplete = args["oncomplete"] as string;
		run.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		runs.Add(run);
		EngineLoop.Tick -= Step;
		EngineLoop.Tick += Step;
	}

	static void Step()
	{
		foreach (Run run in runs.ToArray())
		{
			if (!runs.Contains(run))
			{
				continue;
			}
			if (run.target == null)
			{
				runs.Remove(run);
				continue;
			}
			if (!run.target.activeInHierarchy)
			{
				continue;
			}
			run.elapsed += Time.deltaTime;
			float p = run.time > 0f ? Math.Min(1f, run.elapsed / run.time) : 1f;
			object value = run.step(Ease(run.ease, p));
			if (p >= 1f)
			{
				runs.Remove(run);
			}
			if (run.onupdate != null)
			{
				Send(run.onupdatetarget, run.onupdate, value);
			}
			if (p >= 1f && run.oncomplete != null)
			{
				Send(run.oncompletetarget, run.oncomplete, null);
			}
		}
	}

	static void Send(GameObject receiver, string method, object value)
	{
		if (receiver == null)
		{
			return;
		}
		if (value == null)
		{
			receiver.SendMessage(method);
		}
		else
		{
			receiver.SendMessage(method, value);
		}
	}

	static float Ease(EaseType ease, float t)
	{
		if (ease == EaseType.easeInSine)
		{
			return 1f - (float)Math.Cos(t * Math.PI / 2);
		}
		return t < 0.5f ? 8f * t * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 4) / 2f;
	}

	static float Lerp(float from, float to, float p)
	{
		return from + (to - from) * p;
	}
}

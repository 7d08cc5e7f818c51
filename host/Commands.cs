// The start program's command reader: the README's typed commands on the scene, for the program and the tests alike.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Commands
{
	public readonly TextWriter Out;
	// Lets the game run after a command: 0 after a tap or a key (one frame), else wait's seconds.
	// By default it steps frames of 1/60 s back to back; the start program waits in real time instead.
	public Action<float> Pass = Run;

	public Commands(TextWriter output)
	{
		Out = output;
		// Engine.Out is static, so the most recently constructed Commands decides where Engine
		// writes.
		Engine.Out = output;
	}

	public static void Run(float seconds)
	{
		// The frame count is seconds × 60, rounded and at least 1: wait 0.2 steps 12 frames, and a
		// tap's 0 steps one. Quitting stops the loop early.
		for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0 && !Engine.QuitRequested; i--) Engine.Step(1 / 60f);
	}

	// Runs one typed line; false once the program should end.
	public bool Execute(string line)
	{
		// Splits into a verb and the rest. The rest may keep leading spaces, hence the second
		// Trim, and a blank line does nothing and keeps the program running.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try
		{
			return Do(words[0], words.Length > 1 ? words[1].Trim() : "");
		}
		catch (Exception e)
		{
			Debug.LogError(e);
			Out.WriteLine(line.Trim() + ": " + e.GetType().Name + ": " + e.Message);
			return true;
		}
	}

	bool Do(string verb, string rest)
	{
		switch (verb)
		{
			case "quit":
				return false;
			case "show":
				Show();
				return true;
			case "wait":
				// Invariant culture makes "0.5" parse whatever the machine's locale; a negative or
				// unreadable value runs no frames.
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0) Pass(seconds);
				else Out.WriteLine("wait needs SECONDS");
				return true;
			case "press":
			case "hold":
			case "release":
				// TryParse alone would accept numbers such as "32"; IsDefined on the text itself
				// demands an exact, case-sensitive KeyCode name.
				if (!Enum.TryParse(rest, out KeyCode key) || key == KeyCode.None || !Enum.IsDefined(typeof(KeyCode), rest))
				{
					Out.WriteLine("no key " + rest);
					return true;
				}
				if (verb == "press") Engine.PressKey(key);
				else if (verb == "hold") Engine.HoldKey(key);
				else Engine.ReleaseKey(key);
				// These commands fall through to the one-frame Pass below; errors, show and quit
				// return early and run no frame.
				break;
			case "click":
				Button b = Find<Button>(rest);
				if (b == null) return true;
				// onClick.Invoke ignores the Button's state, so a tap a player couldn't make is
				// refused here.
				if (!b.enabled || !b.interactable)
				{
					Out.WriteLine(rest + " can't be tapped: its Button is " + (b.enabled ? "not interactable" : "disabled"));
					return true;
				}
				b.onClick.Invoke();
				break;
			case "type":
				// Only the first word names the field; the rest, possibly empty, is the text, and
				// onEndEdit then fires as if the player had finished typing.
				string[] nameText = rest.Split(' ', 2);
				InputField f = Find<InputField>(nameText[0]);
				if (f == null) return true;
				f.text = nameText.Length > 1 ? nameText[1] : "";
				f.onEndEdit.Invoke(f.text);
				break;
			case "pick":
				// Splitting at the last space lets the name contain spaces: "pick countryDropDown
				// 2" gives the name countryDropDown and option 2.
				int cut = rest.LastIndexOf(' ');
				if (cut < 0 || !int.TryParse(rest.Substring(cut + 1), out int n))
				{
					Out.WriteLine("pick needs NAME N");
					return true;
				}
				Dropdown d = Find<Dropdown>(rest.Substring(0, cut).Trim());
				if (d == null) return true;
				if (n < 0 || n >= d.options.Count)
				{
					Out.WriteLine(rest.Substring(0, cut).Trim() + " has no option " + n);
					return true;
				}
				d.value = n;
				break;
			default:
				Out.WriteLine("unknown command " + verb);
				return true;
		}
		Pass(0);
		return true;
	}

	// The component T of the one active object that NAME names (its name, or the end of its path).
	T Find<T>(string name) where T : Component
	{
		// Matches an exact name or a path ending in "/NAME", so "Red/Piece_1" picks out one
		// colour's piece; inactive objects never match.
		var found = Engine.Objects.Where(o => o.activeInHierarchy && (o.name == name || PathOf(o).EndsWith("/" + name))).ToList();
		// Zero or several matches print a message and return null, and the caller then returns
		// without running a frame.
		if (found.Count != 1)
		{
			Out.WriteLine(found.Count == 0 ? "no active object named " + name
				: found.Count + " active objects named " + name + ": " + string.Join(", ", found.Select(PathOf)));
			return null;
		}
		T c = found[0].GetComponent<T>();
		if (c == null) Out.WriteLine(name + " has no " + typeof(T).Name);
		return c;
	}

	public static string PathOf(GameObject o)
	{
		return o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;
	}

	void Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("== screen at " + Engine.time.ToString("0.00", CultureInfo.InvariantCulture) + " s ==");
		foreach (GameObject o in Engine.Objects)
		{
			// Only active roots and, in Print, active children are walked, so the dump lists what
			// is active in the hierarchy.
			if (o.transform.parent == null && o.activeSelf) Print(o, 0, sb);
		}
		sb.AppendLine("== end ==");
		Out.Write(sb.ToString());
		Out.Flush();
	}

	static void Print(GameObject o, int depth, StringBuilder sb)
	{
		// Children go into their own buffer first, so an object that describes nothing and has no
		// printed descendants is dropped.
		StringBuilder children = new StringBuilder();
		foreach (Transform child in o.transform)
		{
			if (child.gameObject.activeSelf) Print(child.gameObject, depth + 1, children);
		}
		string own = Describe(o);
		if (own.Length == 0 && children.Length == 0) return;
		sb.Append(' ', 2 * depth).Append(o.name).AppendLine(own).Append(children);
	}

	static string Describe(GameObject o)
	{
		string s = "";
		Text t = o.GetComponent<Text>();
		if (t != null) s += " \"" + t.text.Replace("\n", "\\n") + "\"";
		InputField f = o.GetComponent<InputField>();
		if (f != null) s += " input \"" + f.text + "\"";
		Dropdown d = o.GetComponent<Dropdown>();
		if (d != null) s += " dropdown " + d.value + (d.value < d.options.Count ? " \"" + d.options[d.value].text + "\"" : "");
		Button b = o.GetComponent<Button>();
		if (b != null) s += b.enabled && b.interactable ? " [button]" : " [button, can't tap]";
		Piece_Script_Offline po = o.GetComponent<Piece_Script_Offline>();
		if (po != null) s += " square " + po.myWorldPos;
		piece_Script pn = o.GetComponent<piece_Script>();
		if (pn != null) s += " square " + pn.myWorldPos + " abs " + pn.myAbsolutePos;
		// Positions appear for pieces and for Text objects with a PhotonView, such as the emoji
		// prefabs; the 0.# format turns 12.34 into 12.3.
		if (po != null || pn != null || (t != null && o.GetComponent<PhotonView>() != null))
			s += string.Format(CultureInfo.InvariantCulture, " at ({0:0.#}, {1:0.#})", o.transform.position.x, o.transform.position.y);
		return s;
	}
}

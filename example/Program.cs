/*
 * Reads commands from standard input and drives the loaded scenes through Host, one command a
 * line. Main first turns the command-line words into NativeSdk answers, then registers the scene
 * builders, then loads Splash. Each line is split into at most four words. The second word is
 * looked up as an active object name, and the first word picks what happens: stepping frames,
 * SendMessage, a button click, input, focus, damage or a dump of the scene. The loop stops at end
 * of input, at the word quit, or once Host reports a quit request.
 */
using System;
using System.Globalization;
using System.Linq;
using lansaLor;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads Splash and reads commands from standard input, one a line, running the frames
/// between them. The command-line words name the SDK switches that are on (kefu, showMarket, ...).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Each argument sets one key, so running with the argument kefu stores true under
		// "CanShowSwich kefu".
		foreach (string swich in args)
			NativeSdk.Answers["CanShowSwich " + swich] = true;
		// Registration has to come before any load, because Host only loads names it has builders
		// for and logs an error for any other name.
		Scenes.Register();
		// Load finishes the scene at once, so the Splash objects exist and have had Awake before
		// the first command is read; their Start runs in the first stepped frame.
		Host.Load("Splash");
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// A count of 4 keeps the rest of the line in the last word, so "send Player
			// ApplyDamage 5" gives send, Player, ApplyDamage and 5, and a fourth word may contain
			// spaces.
			string[] word = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			// The lookup happens for any command with a second word, but only send, click and hit
			// need the object; checking it first keeps those three away from a null target.
			GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
			if ((word[0] == "send" || word[0] == "click" || word[0] == "hit") && target == null)
				Console.WriteLine("No active object named " + (word.Length > 1 ? word[1] : "(none)"));
			else if (word[0] == "wait")
				Host.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
			else if (word[0] == "send")
				target.SendMessage(word[2], word.Length > 3 ? Value(word[3]) : null);
			else if (word[0] == "click")
				target.GetComponent<Button>().onClick.Invoke();
			else if (word[0] == "key")
				Host.Key(Enum.Parse<KeyCode>(word[1]));
			else if (word[0] == "touch")
				Host.Touch();
			else if (word[0] == "focus")
				Host.Focus(bool.Parse(word[1]));
			else if (word[0] == "hit")
				Hit(target, float.Parse(word[2], CultureInfo.InvariantCulture));
			else if (word[0] == "show")
				Show();
			else
				Console.WriteLine("Commands: wait S, send OBJECT METHOD [ARG], click NAME, key Escape, touch, focus true|false, hit OBJECT DAMAGE, show, quit");
		}
	}

	/// <summary>
	/// Tries int first, then float, then text: "5" gives int 5, "2.5" gives float 2.5 and "abc"
	/// stays a string. Host.Call later converts a number to the receiver's parameter type.
	/// </summary>
	static object Value(string text)
	{
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
			return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		return text;
	}

	/// <summary>What the player's weapon does to a body part: Damage.ApplyDamage with the direction from the player.</summary>
	public static void Hit(GameObject part, float damage)
	{
		// The direction runs from the player to the part: a player at the origin and a part at
		// (0,0,10) give (0,0,1). The loaded scene needs an FPSPlayer for this lookup.
		Vector3 from = UnityEngine.Object.FindObjectOfType<FPSPlayer>().transform.position;
		part.GetComponent<Damage>().ApplyDamage(damage, (part.transform.position - from).normalized);
	}

	static void Show()
	{
		Console.WriteLine("Scene " + Host.Scene);
		// Objects lists each root followed by its children, so PathOf gives hierarchy paths such
		// as Canvas/Store/CashText.
		foreach (GameObject go in Host.Objects())
		{
			string line = "  " + Host.PathOf(go);
			CanvasGroup group = go.GetComponent<CanvasGroup>();
			if (group != null)
				line += " alpha=" + group.alpha.ToString("0.00", CultureInfo.InvariantCulture);
			Text text = go.GetComponent<Text>();
			if (text != null)
				line += " text=\"" + text.text + "\"";
			Image image = go.GetComponent<Image>();
			if (image != null)
				line += " colour=" + image.color + (image.overrideSprite ? " sprite=" + image.overrideSprite.name : "");
			FPSPlayer player = go.GetComponent<FPSPlayer>();
			if (player != null)
				line += " hitPoints=" + player.hitPoints.ToString(CultureInfo.InvariantCulture);
			TerroristAI enemy = go.GetComponent<TerroristAI>();
			if (enemy != null)
				line += " health=" + enemy.Health.ToString(CultureInfo.InvariantCulture) + " position=" + go.transform.position + (enemy.isAlerted ? " alerted" : "");
			GameManager level = go.GetComponent<GameManager>();
			if (level != null)
				line += " state=" + level.gameState + " kills=" + level.terroristKills + "/" + level.totalTerrorists;
			Console.WriteLine(line);
		}
		Console.WriteLine("  PlayerPrefs " + string.Join(", ", Host.Prefs.Select(p => p.Key + "=" + p.Value)));
	}
}

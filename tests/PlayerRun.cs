using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the player as a user would: a fresh process (fresh statics) fed typed commands, with its
/// saved progress in a file of the test's own.
/// </summary>
public sealed class PlayerRun
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");
	public string Language = "English";
	public string Output = string.Empty;

	public string Run(params string[] commands)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Player.dll");
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		info.Environment["GAME_PREFS"] = Prefs;
		info.Environment["GAME_LANGUAGE"] = Language;
		using (Process p = Process.Start(info))
		{
			p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			p.StandardInput.Close();
			Output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
			p.WaitForExit();
		}
		return Output;
	}

	/// <summary>
	/// The last printed line that starts with the given words.
	/// </summary>
	public string Last(string start)
	{
		return Output.Split('\n').Select(l => l.TrimEnd()).LastOrDefault(l => l.StartsWith(start)) ?? string.Empty;
	}

	/// <summary>
	/// What each state command printed: the text from its scene line to the next one.
	/// </summary>
	public string[] States()
	{
		return ("\n" + Output).Split(new[] { "\nscene " }, StringSplitOptions.None).Skip(1).Select(b => "scene " + b).ToArray();
	}

	/// <summary>
	/// The buttons that the last state block lists as drawn by the immediate-mode GUI, in the order
	/// drawn, each as the gui command that clicks its centre.
	/// </summary>
	public string[] GuiButtons()
	{
		return States().Last().Split('\n').Where(l => l.StartsWith("gui button ")).Select(l =>
		{
			float[] rect = l.Substring(11, l.IndexOf(':') - 11).Split(' ').Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
			return string.Format(CultureInfo.InvariantCulture, "gui {0} {1}", rect[0] + rect[2] / 2, rect[1] + rect[3] / 2);
		}).ToArray();
	}

	/// <summary>
	/// A field of the last state block, such as Field("gold") or Field("panel").
	/// </summary>
	public string Field(string name)
	{
		string[] words = Output.Split('\n').Where(l => l.StartsWith("scene ") || l.StartsWith("gold ")).SelectMany(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
		int i = Array.LastIndexOf(words, name);
		return i < 0 || i + 1 >= words.Length ? string.Empty : words[i + 1];
	}
}

using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for the first scene (the menu), runs a few frames and prints the
/// texts that the active Text components show.
/// </summary>
public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		string saves = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TreeDefence");
		Directory.CreateDirectory(saves);
		EngineHost.SetPersistentDataPath(saves);
		MenuScene.Register();
		EngineHost.StartScene(MenuScene.BuildIndex);
		for (int i = 0; i < 10; i++)
		{
			EngineHost.Frame(1f / 30f);
			GameObject logo = GameObject.Find("CompanyLogo");
			if (logo) logo.GetComponent<CompanyLogoController>().checkHideLogaAvailibility(); // the logo animation's event
		}

		Console.WriteLine("Save file: " + Application.persistentDataPath + "/playerInfo.dat");
		AudioSource music = GameObject.Find("GameControl").GetComponent<AudioSource>();
		Console.WriteLine("Music: " + (music.isPlaying ? music.clip.name : "off"));
		Console.WriteLine("On screen:");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (text.enabled && text.text.Length > 0) Console.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
	}
}

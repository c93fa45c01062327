// Stand-in for the native plug-in bridge (share sheet and video ads), which is not rebuilt: it prints
// what the share sheet would get, and plays no video but reports it watched, as the native side does.
using System;
using UnityEngine;

public class WebMediator
{
	public static void Install()
	{
	}
	
	public static void DoTweet(string text, string path)
	{
		Console.WriteLine("share \"" + text + "\" " + (System.IO.File.Exists(path) ? path : "(no picture at " + path + ")"));
	}
	
	public static void ShowVideo()
	{
		Console.WriteLine("video (stand-in: none played, reported watched)");
		GameObject.Find("AlpakaManager").SendMessage("ShowVideoReward");
	}
}

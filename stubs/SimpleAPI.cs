// Stand-in for the SimpleAPI ad SDK: it shows no ad here, it only prints that it was asked.
using System;

public static class SimpleAPI
{
	public static void ShowAd()
	{
		Console.WriteLine("SimpleAPI.ShowAd");
	}

	public static void ShowGetMoreGames()
	{
		Console.WriteLine("SimpleAPI.ShowGetMoreGames");
	}
}

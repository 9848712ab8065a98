// The scenes, built in code as Unity would load them from the scene files: each object inactive, its
// inspector values and persistent listeners set, then activated.
using UnityEngine;

namespace FarmGame.Host
{
	public static class Scenes
	{
		public const string Main = "Main";

		public static void Register()
		{
			StandInHost.RegisterScene(Main, BuildMain);
		}

		static void BuildMain()
		{
		}
	}
}

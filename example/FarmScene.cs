// The farm level scene, registered under the farm's sceneName: the Level and its (inactive) content.
using UnityEngine;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		static GameObject level;

		static void BuildFarm()
		{
			GameObject root = Obj(FarmSceneName, null);
			level = Inactive(Obj("Level", root.transform));
			Set(Add<Level>(root), "levelGameObject", level);
			Add<LevelEventListener>(root);
			root.SetActive(true);
		}
	}
}

// The farms and their missions (MissionSystem's farms): each mission's objectives with their proxy prefabs.
using UnityEngine;
using static FarmGame.Host.Build;

namespace FarmGame.Host
{
	public static partial class Scenes
	{
		public const string FarmSceneName = "Farm01";

		// The line of each mission's title in Languages.csv, by Mission.numerMisji.
		static readonly int[] MissionTitleLines = { 130, 145, 160 };

		static MissionFarm[] BuildFarms()
		{
			GameObject farms = Obj("Farms", gameSystem.transform);

			MissionFarm valley = Add<MissionFarm>(Obj("GreenValley", farms.transform));
			valley.available = true;
			valley.sceneName = FarmSceneName;
			valley.farmName = "Green Valley";
			valley.farmWideImage = Sprite("GreenValleyWide");
			valley.farmMinimapImage = Sprite("GreenValleyMap");
			valley.missions = new[]
			{
				Mission(valley, "FirstHarvest", 1, Objective(MissionObjective.ObjectiveType.OT_PRIMARY, Cash(2000))),
				Mission(valley, "Orchard", 2, Objective(MissionObjective.ObjectiveType.OT_PRIMARY, Cash(5000))),
				Mission(valley, "Cattle", 3, Objective(MissionObjective.ObjectiveType.OT_PRIMARY, Cash(10000))),
			};

			MissionFarm hills = Add<MissionFarm>(Obj("SunnyHills", farms.transform));
			hills.sceneName = "Farm02";
			hills.farmName = "Sunny Hills";
			return new[] { valley, hills };
		}

		static Mission Mission(MissionFarm farm, string title, int numerMisji, params MissionObjective[] objectives)
		{
			Mission mission = Add<Mission>(Obj(title, farm.transform));
			mission.missionTitle = title;
			mission.numerMisji = numerMisji;
			mission.languageSystem = languages;
			mission.objectives = objectives;
			return mission;
		}

		// An objective and its proxy prefab, whose content holds the objective's component.
		static MissionObjective Objective<T>(MissionObjective.ObjectiveType type, T component) where T : Component
		{
			var objective = new MissionObjective { type = type, name = typeof(T).Name, gameSystem = gameSystem };
			MissionObjectiveProxy proxy = component.transform.parent.GetComponent<MissionObjectiveProxy>();
			Set(objective, "objectiveProxyPrefab", proxy);
			Set(component, "mop", proxy);
			return objective;
		}

		// A proxy prefab under Prefabs with the objective component on its content.
		static T Proxy<T>() where T : Component
		{
			GameObject proxy = Obj(typeof(T).Name + "Proxy", prefabs.transform);
			GameObject content = Inactive(Obj("Content", proxy.transform));
			Add<MissionObjectiveProxy>(proxy).content = content;
			return Add<T>(content);
		}

		static ObjectiveCash Cash(float target)
		{
			ObjectiveCash objective = Proxy<ObjectiveCash>();
			objective.targetCash = target;
			return objective;
		}
	}
}

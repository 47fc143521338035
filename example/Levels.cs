// The level scenes: level0, level1 and the level2 cut scene.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterLevels()
	{
	}
}

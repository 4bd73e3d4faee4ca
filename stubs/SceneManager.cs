// Stand-in for Unity's scene manager: scenes are builders that the host registers by build index,
// and a load runs at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

		internal static int loading = -1;

		/// <summary>Host call: the code that makes scene buildIndex's objects.</summary>
		public static void Register(int buildIndex, Action builder)
		{
			builders[buildIndex] = builder;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			loading = sceneBuildIndex;
		}
	}
}

/*
 * Loads fish swim paths from text resources into static collections once, then serves them by id.
 * LoadPathData fills PathMap and PathIdList, getPath returns one path, and getAllPathId returns
 * the shared id list itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using SOLMEREN.Lib;

namespace Demo.Buyu.Model
{
	class FishPath
	{
		public static Dictionary<int, List<FishPathPoint>> PathMap = new Dictionary<int, List<FishPathPoint>>();
		public static List<int> PathIdList = new List<int>();
		public static List<int> SpecialPathList = new List<int>();

		public FishPath()
		{
		}

		public static List<FishPathPoint> getPath(int pathId)
		{
			// A missing id is logged with its value, and then the dictionary indexer throws
			// KeyNotFoundException.
			if (!PathMap.ContainsKey(pathId))
			{
				YLog.Error("pathid 不存在 " + pathId);
			}
			List<FishPathPoint> path = PathMap[pathId];
			return path;
		}

		// 读取鱼的路径数据
		public static void LoadPathData()
		{
			// Returns early once any path is loaded, so repeated calls neither reload nor add
			// duplicate keys.
			if (PathMap.Count > 0)
			{
				return;
			}
			// Ids 0 to 1999 are probed and absent resources are skipped, so the loaded ids may
			// have gaps.
			for (int pathId = 0; pathId < 2000; pathId++)
			{
				TextAsset asset = Resources.Load("Buyu/fishPathData/newpath/" + pathId) as TextAsset;
				if (asset == null)
				{
					continue;
				}
				string[] lines = asset.text.Split('\n');
				List<FishPathPoint> points = new List<FishPathPoint>();
				foreach (string rawLine in lines)
				{
					// Trim removes the carriage return left by splitting on newline alone, so CRLF
					// files parse too.
					string line = rawLine.Trim();
					if (line == string.Empty)
					{
						continue;
					}
					string[] values = line.Split(',');
					FishPathPoint point = new FishPathPoint();
					// Each line needs three comma-separated numbers in invariant culture. Extra
					// fields are ignored, and a short or non-numeric line throws.
					point.pos = new Vector3(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture));
					points.Add(point);
				}
				PathMap.Add(pathId, points);
				PathIdList.Add(pathId);
			}
		}

		public static List<int> getAllPathId()
		{
			return PathIdList;
		}
	}
}

/*
 * Keeps the list of road lines and a static instance. ChooseRoadLine stores the index used by
 * currentRoadLine and activates that line.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using System;

namespace Game
{
	public class RoadLineManager : MonoBehaviour 
	{
		public static RoadLineManager ins;
		public List<RoadLineDef> roadLineDefs;

		[System.NonSerialized]
		public int currentRoadLineIndex;
		public RoadLineDef currentRoadLine { get { return roadLineDefs [currentRoadLineIndex]; } }

		public void ChooseRoadLine(int lineIndex)
		{
			currentRoadLineIndex = lineIndex;
			// Other lines are left as they are.
			roadLineDefs [lineIndex].gameObject.SetActive (true);
		}

		void Awake()
		{
			ins = this;
		}
	}
}

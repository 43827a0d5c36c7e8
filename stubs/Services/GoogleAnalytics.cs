// Stand-in for the Bitsplash Google Analytics plug-in: events logged are kept in memory and
// written with Debug.Log; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Bitsplash.GoogleAnalytics
{
	public class GoogleAnalyticsLogger
	{
		public class Hit
		{
			public string category, action, label;
			public long value;
			public bool dispatched;
		}

		/// <summary>Every event logged, in order.</summary>
		public readonly List<Hit> hits = new List<Hit>();

		public void LogEvent(string category, string action, string label, long value)
		{
			hits.Add(new Hit { category = category, action = action, label = label, value = value });
			Debug.Log("Analytics event: " + category + " / " + action + " / " + label + " / " + value);
		}

		public void DispatchHits() { foreach (Hit h in hits) h.dispatched = true; }
	}
}

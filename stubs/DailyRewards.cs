// Stand-in for the daily-rewards asset: on its Update a claim adds 3 tickets when one is due, and the
// next claim falls due one day later (kept in PlayerPrefs); a claim before then adds nothing.
using System;
using UnityEngine;

namespace com.niobiumstudios.dailyrewards {
	public class TimedRewardsInterface : MonoBehaviour {
		public static bool claimClicked;

		void Update () {
			if(claimClicked) {
				claimClicked = false;
				long.TryParse(PlayerPrefs.GetString("nextClaim"), out long due);
				if(DateTime.UtcNow.Ticks >= due) {
					int tic = PlayerPrefs.GetInt("ticket") + 3;
					PlayerPrefs.SetInt("ticket", tic);
					PlayerPrefs.SetString("nextClaim", DateTime.UtcNow.AddDays(1).Ticks.ToString());
					GameObject.Find("lblTicketCount").GetComponent<UILabel>().text = tic.ToString();
				}
			}
		}
	}
}

/*
 * Copies the current player's slot, money and completed missions into display fields and builds a
 * localized summary; the id is shown one-based, so slot 0 reads as profile 1.
 */
using UnityEngine;

public class ProfileInfo {
	public bool exist;
	public int id;
	public int money;
	public int missComp;
	public Rect imageRct;
	public Rect textRct;

	public string text;
	public Texture image;

	public void LoadInfo( Texture img ) {
		exist = true;
		id = Player.Instance.Id+1;
		money = Player.Instance.Score;
		missComp = Player.Instance.MissionsCompleted;
		text = Localization.GlobalStr("PROF_PROFILE") + " " + id + "\n"
					+ Localization.GlobalStr("PROF_MISS_COMP") + ": " + missComp
						+ "\n" + Localization.GlobalStr("PROF_MONEY") + ": $" + money.ToString("N2");
		image = img;
	}
}

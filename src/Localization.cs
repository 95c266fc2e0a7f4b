/*
 * Maps text tags to English strings through one lookup, GlobalStr, which Mission.GetLocalizedMsg
 * and the dialogs' messages go through.
 */
using System.Collections.Generic;

/// <summary>
/// English texts by tag; an unknown tag comes back as itself.
/// </summary>
public static class Localization {
	/// <summary>
	/// Keys are the tags screens ask for, such as the END_ and RANK_ tags given to EndMission; a
	/// repeated key here would throw when the class is first used.
	/// </summary>
	private static Dictionary<string, string> english = new Dictionary<string, string> {
		{ "PROF_PROFILE", "Profile" },
		{ "PROF_MISS_COMP", "Missions completed" },
		{ "PROF_MONEY", "Money" },
		{ "PROF_ERASE_CONF", "Erase this profile?" },
		{ "ING_MISS_CLEAR", "Mission clear" },
		{ "ING_RANK", "Rank" },
		{ "ING_GAME_COMP", "Game complete!" },
		{ "ING_MISS_COMP", "Mission complete!" },
		{ "ING_TOUCH", "Touch to continue" },
		{ "ING_M_FAIL", "Mission failed" },
		{ "ING_RETRY", "Retry the mission?" },
		{ "END_KILLS", "Enemies destroyed" },
		{ "END_SCORE", "Mission score" },
		{ "END_STREAK", "Killstreak bonus" },
		{ "END_ARMOR", "Armour bonus" },
		{ "END_REWARD", "Mission reward" },
		{ "END_TOTAL", "Total" },
		{ "END_TIME", "Flight time" },
		{ "END_BEST_TIME", "Best time" },
		{ "SURV_KILLS", "Enemies survived and destroyed" },
		{ "SURV_REWARD", "Survival reward" },
		{ "RANK_1", "Cadet" },
		{ "RANK_2", "Pilot" },
		{ "RANK_3", "Lieutenant" },
		{ "RANK_4", "Captain" },
		{ "RANK_5", "Ace" },
		{ "END_MSG_1", "The enemy fleet is broken." },
		{ "END_MSG_2", "The skies are free again. Thank you, pilot." },
	};

	public static string GlobalStr( string tag ) {
		string text;
		// TryGetValue avoids a throw on a missing tag: END_TIME gives Flight time, while an
		// unlisted tag shows on screen raw instead of failing; a null tag still throws.
		return english.TryGetValue( tag, out text ) ? text : tag;
	}
}

/*
 * Maps challenge keys to leaderboard identifiers so a score can be sent to the board of its own
 * challenge. Each key joins a challenge's type and numeric ID with an underscore. The private
 * constants pair one key with one leaderboard identifier for IDs 1 to 4 of four challenge kinds.
 * GetLeaderBoardID builds the key from a ChallengeInfo and looks it up.
 */
using System.Collections.Generic;

/// <summary>
/// Holds only static data and a static lookup, so it is used without creating an instance.
/// </summary>
public class UtilChallenge
{
    #region Leaderboard
    #region Leaderboards Ids

    #region Search
	/// <summary>
	/// Leaderboard identifiers. Each one pairs by suffix with the key constant of the same kind and
	/// number; for example, leaderboard_busqueda_t2 goes with id_busqueda_t2.
	/// </summary>
	private const string leaderboard_busqueda_t1 = "YOUR_LEADERBOARD_ID_SEARCH_1";
	private const string leaderboard_busqueda_t2 = "YOUR_LEADERBOARD_ID_SEARCH_2";
	private const string leaderboard_busqueda_t3 = "YOUR_LEADERBOARD_ID_SEARCH_3";
	private const string leaderboard_busqueda_t4 = "YOUR_LEADERBOARD_ID_SEARCH_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion

    #region Radar
	private const string leaderboard_radar_t1 = "YOUR_LEADERBOARD_ID_RADAR_1";
	private const string leaderboard_radar_t2 = "YOUR_LEADERBOARD_ID_RADAR_2";
	private const string leaderboard_radar_t3 = "YOUR_LEADERBOARD_ID_RADAR_3";
	private const string leaderboard_radar_t4 = "YOUR_LEADERBOARD_ID_RADAR_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion

    #region Sprint
	private const string leaderboard_sprint_t1 = "YOUR_LEADERBOARD_ID_SPRINT_1";
	private const string leaderboard_sprint_t2 = "YOUR_LEADERBOARD_ID_SPRINT_2";
	private const string leaderboard_sprint_t3 = "YOUR_LEADERBOARD_ID_SPRINT_3";
	private const string leaderboard_sprint_t4 = "YOUR_LEADERBOARD_ID_SPRINT_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion

    #region Gymkhana
	/// <summary>
	/// Adding a fifth challenge for a kind needs a constant here, a matching key constant below and
	/// a dictionary entry, or its lookup fails.
	/// </summary>
	private const string leaderboard_gymkhana_t1 = "YOUR_LEADERBOARD_ID_GYMKHANA_1";
	private const string leaderboard_gymkhana_t2 = "YOUR_LEADERBOARD_ID_GYMKHANA_2";
	private const string leaderboard_gymkhana_t3 = "YOUR_LEADERBOARD_ID_GYMKHANA_3";
	private const string leaderboard_gymkhana_t4 = "YOUR_LEADERBOARD_ID_GYMKHANA_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion
    #endregion
	
    #region Id's
    #region Search
	/// <summary>
	/// Keys in the form type_ID. The prefix must equal the string form of the matching
	/// challengeType, and the suffix must equal its challengeID, or GetLeaderBoardID cannot find
	/// them.
	/// </summary>
	private const string id_busqueda_t1 = "Search_1";
	private const string id_busqueda_t2 = "Search_2";
	private const string id_busqueda_t3 = "Search_3";
	private const string id_busqueda_t4 = "Search_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion

    #region Rader
	private const string id_radar_t1 = "Radar_1";
	private const string id_radar_t2 = "Radar_2";
	private const string id_radar_t3 = "Radar_3";
	private const string id_radar_t4 = "Radar_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion

    #region Sprint
	private const string id_sprint_t1 = "Sprint_1";
	private const string id_sprint_t2 = "Sprint_2";
	private const string id_sprint_t3 = "Sprint_3";
	private const string id_sprint_t4 = "Sprint_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion

    #region Gymkhana
	private const string id_gymkhana_t1 = "Gymkhana_1";
	private const string id_gymkhana_t2 = "Gymkhana_2";
	private const string id_gymkhana_t3 = "Gymkhana_3";
	private const string id_gymkhana_t4 = "Gymkhana_4";
	#region As
	#endregion
	#region Bd
	#endregion
	#region Dd
	#endregion
	#region Zf
	#endregion
    #endregion

    #endregion
    #endregion

	/// <summary>
	/// Diccionario con los leaderboards y los ids a los cuales podemos reportar el score
    /// El ids está dado por el tipo de challenegeInfo y por el ID del mismo separado por un guion bajo
	/// </summary>
	private static Dictionary<string, string> ledearboardsID = new Dictionary<string, string> (){
        #region Search
		{id_busqueda_t1, leaderboard_busqueda_t1},
		{id_busqueda_t2, leaderboard_busqueda_t2},
		{id_busqueda_t3, leaderboard_busqueda_t3},
		{id_busqueda_t4, leaderboard_busqueda_t4},
        #endregion
        #region Radar
		{id_radar_t1, leaderboard_radar_t1},
		{id_radar_t2, leaderboard_radar_t2},
		{id_radar_t3, leaderboard_radar_t3},
		{id_radar_t4, leaderboard_radar_t4},
        #endregion
        #region Sprint
		{id_sprint_t1, leaderboard_sprint_t1},
		{id_sprint_t2, leaderboard_sprint_t2},
		{id_sprint_t3, leaderboard_sprint_t3},
		{id_sprint_t4, leaderboard_sprint_t4},
        #endregion
        #region Gymkhana
		{id_gymkhana_t1, leaderboard_gymkhana_t1},
		{id_gymkhana_t2, leaderboard_gymkhana_t2},
		{id_gymkhana_t3, leaderboard_gymkhana_t3},
		{id_gymkhana_t4, leaderboard_gymkhana_t4},
        #endregion
	};

    /// <summary>
    /// Regresa el id númerico de la tabla de positiones a la cual se puede reportar el score dado en un challenge
    /// </summary>
    /// <returns>The LEA derboard ID.</returns>
    /// <param name="challenge">Challenge.</param>
    public static string GetLeaderBoardID(ChallengeInfo challenge)
    {
        // The key is the challengeType's string form, an underscore and challengeID. If the type
        // prints as "Radar" and the ID is 3, the key "Radar_3" selects leaderboard_radar_t3. Any
        // combination not listed, such as ID 5, makes the Dictionary indexer throw
        // KeyNotFoundException instead of returning null, so callers must pass only mapped
        // challenges.
        return ledearboardsID[challenge.challengeType + "_" + challenge.challengeID];
    }
}

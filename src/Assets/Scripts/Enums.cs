/*
 * Shared enumerations; eDifficulty.Easy, value 0, indexes the beats library's difficulties.
 */
namespace MonstaMosh.Entity
{
	public enum eSceneType { Game, Freestyle }
}

namespace MonstaMosh.Model
{
	public enum eBeatType { player, enemy, wait }
	public enum eSuccessRate { Excellent, Good, OK, Special_Fail, Fail }
	public enum eDifficulty { Easy, Normal, Hard, Expert, Master }
}

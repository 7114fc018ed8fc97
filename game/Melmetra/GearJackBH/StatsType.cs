/*
 * Names the stat tables that SaveSystem.StatsData keeps and SaveGame writes.
 */
namespace Melmetra.GearJackBH
{
	public enum StatsType { Achievements, Current, Highest, Score, SpentInGame, Record }
}

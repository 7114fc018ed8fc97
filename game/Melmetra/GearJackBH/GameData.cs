using System;

namespace Melmetra.GearJackBH
{
	public class GameData
	{
		public class AdvertsData
		{
			/// <summary>Adverts seen since the last one shown.</summary>
			public int Counter;
			/// <summary>When the free-star window may open again (UTC).</summary>
			public DateTime NextRewardDate;
		}

		public AdvertsData Adverts = new AdvertsData();
	}
}

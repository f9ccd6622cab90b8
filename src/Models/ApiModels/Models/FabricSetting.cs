/*
 * Holds ticket generation settings with literal defaults: ticket amount 500, minimum win 250,
 * share percentage 80 and the Random algorithm; both arrays of count-and-prize pairs start as
 * null, and OtherCharges starts at zero.
 */
using System;

namespace WELNOVEX.Models.ApiModels.Models
{
	public class FabricSetting
	{
		public decimal TicketAmount { get; set; } = 500;
		
		/// <summary>
		/// MinWiningTicketCount, MaxWiningTicketCount, MaxWinAmount and ReturnCount all default to
		/// -1 rather than zero.
		/// </summary>
		public int MinWiningTicketCount { get; set; } = -1;

		public int MaxWiningTicketCount { get; set; } = -1;

		public decimal MinWinAmount { get; set; } = 250;

		public decimal MaxWinAmount { get; set; } = -1;

		public int ReturnCount { get; set; } = -1;

		public FabricAlgorithm Algorithm { get; set; } = FabricAlgorithm.Random;

		public int WiningSharePercentage { get; set; } = 80;

		public CustomWinning[] CustomWinnings { get; set; }

		public CustomWinning[] WinningByMultiplicator { get; set; }
		
		public decimal OtherCharges { get; set; }
	}

	public class CustomWinning
	{
		public int Count { get; set; }
		public decimal Prize { get; set; }
	}
}

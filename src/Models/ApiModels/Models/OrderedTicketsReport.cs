using System.Collections.Generic;

namespace WELNOVEX.Models.ApiModels.Models
{
	/// <summary>
	/// Holds report totals only; nothing here derives Profit or CurrentGgr from the other values.
	/// System.Text.Json writes the decimal WinDetails keys as JSON property-name strings.
	/// </summary>
	public class OrderedTicketsReport
	{
		/// <summary>
		/// Toplam sipariş adeti
		/// </summary>
		public int Quantity { get; set; }

		/// <summary>
		/// Toplam kazan adeti
		/// </summary>
		public int TotalWinningTicketCount { get; set; }

		/// <summary>
		/// Toplam alınan miktar
		/// </summary>
		public decimal Turnover { get; set; }

		/// <summary>
		/// Toplam kazanç miktarı
		/// </summary>
		public decimal WinAmount { get; set; }

		/// <summary>
		/// Mevcut alınan miktar, paylaşım sonrası oyuncudan geçen bakiye
		/// </summary>
		public decimal Profit { get; set; }

		/// <summary>
		/// Paylaşım oranı
		/// </summary>
		public decimal SharingPercentage { get; set; }

		/// <summary>
		/// Bilet birim fiyatı
		/// </summary>
		public decimal UnitPrice { get; set; }

		/// <summary>
		/// Oluşan toplam brüt kar
		/// </summary>
		public decimal CurrentGgr { get; set; }

		/// <summary>
		/// Kazanç dağılımı
		/// </summary>
		public Dictionary<decimal, int> WinDetails  { get; set; }
		
		/// <summary>
		/// Uygulanan algoritma
		/// </summary>
		public FabricAlgorithm Algorithm { get; set; }
	}
}

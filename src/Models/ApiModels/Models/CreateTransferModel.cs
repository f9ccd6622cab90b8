/*
 * Transfer request between two ids; unlike the credit model, both subject types here are plain
 * strings.
 */
using System;

namespace WELNOVEX.Models.ApiModels.Models
{
	public class CreateTransferModel
	{
		public Guid SourceId { get; set; }
		public Guid TargetId { get; set; }
		public decimal Amount { get; set; }
		public string TargetType { get; set; }
		public string SourceType { get; set; }
	}
}

/*
 * Defines the JSON reply envelopes: a base shape with a success flag and optional error code and
 * text, a generic form adding a typed body and message, and a paged wrapper holding data plus
 * offset, limit and total.
 */
using System.Text.Json.Serialization;

namespace WELNOVEX.Models.ApiModels.Dto
{
	public class ApiResponse
	{
		[JsonPropertyName("success")]
		public bool Success { get; set; }

		[JsonPropertyName("error_code")]
		public int? ErrorCode { get; set; }

		[JsonPropertyName("error")]
		public string? Error { get; set; }
	}

	public class ApiResponse<T> : ApiResponse
	{
		[JsonPropertyName("body")]
		public T? Body { get; set; }

		[JsonPropertyName("message")]
		public string? Message { get; set; }
	}

	public class PaginnatedResponse<T>
	{
		[JsonPropertyName("data")]
		[JsonPropertyOrder(1)]
		public T Data { get; set; }

		/// <summary>
		/// Order 0 here against 1 on Data makes System.Text.Json write meta before data.
		/// </summary>
		[JsonPropertyName("meta")]
		[JsonPropertyOrder(0)]
		public PageMeta Meta { get; set; }
	}

	public class PageMeta
	{
		[JsonPropertyName("offset")]
		public int Offset { get; set; }

		[JsonPropertyName("limit")]
		public int Limit { get; set; }

		[JsonPropertyName("total")]
		public int Total { get; set; }
	}
}

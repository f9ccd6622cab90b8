/*
 * Maps a token's JSON payload claims and header fields onto two classes. The payload's seven
 * required properties (subject, token id, request URI and method, both hashes, subject id) must
 * all be set in any object initializer, while the parent fields may stay unset.
 */
using System.Text.Json.Serialization;

namespace WELNOVEX.Models.ApiModels.Models
{
    public class CoreJwtPayload
    {
		[JsonPropertyName("sub")]
		public required string Subject { get; set; }

		[JsonPropertyName("jti")]
		public required string Jti { get; set; }

		[JsonPropertyName("request_uri")]
		public required string RequestUri { get; set; }

		[JsonPropertyName("request_method")]
		public required string RequestMethod { get; set; }

		[JsonPropertyName("hash")]
		public required string SourceHash { get; set; }

		[JsonPropertyName("subject_id")]
		public required string SubjectId { get; set; }

		/// <summary>
		/// The property name differs from its JSON key: this value is read and written as
		/// request_hash.
		/// </summary>
		[JsonPropertyName("request_hash")]
		public required string PasswordHash { get; set; }

		[JsonPropertyName("parent_id")]
		public string ParentId { get; set; }

		[JsonPropertyName("parent_subject_type")]
		public string ParentSubjectType { get; set; }
	}

	public class CoreJwtHeaderRequestModel
	{
		[JsonPropertyName("typ")]
		public string Typ { get; set; }

		[JsonPropertyName("kid")]
		public string Kid { get; set; }

		[JsonPropertyName("alg")]
		public string Algorithm { get; set; }

		[JsonPropertyName("iss")]
		public string Iss { get; set; }

		[JsonPropertyName("client")]
		public string Client { get; set; }

		[JsonPropertyName("signer")]
		public string Signer { get; set; }

		[JsonPropertyName("exp")]
		public int ExpiresOn { get; set; }
	}
}

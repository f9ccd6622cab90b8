/*
 * Gives typed API services one shared way to send JSON requests over a factory-created HttpClient
 * and wrap every outcome in ApiResponse<T>. The constructor builds the client and the snake_case,
 * string-enum JSON options, then attaches a bearer token if one is held in RuntimeStorage.
 * ProcessRequest refreshes that token, picks the HTTP verb, serializes the body and passes the
 * reply to Deserialize. Failures come back as unsuccessful responses rather than thrown
 * exceptions.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Utilities;
using Sentry;

namespace WELNOVEX.Services.WebApi;

public abstract class BaseClientService {
    private readonly IHttpClientFactory _httpClientFactory;
    protected readonly HttpClient _client;
    protected readonly JsonSerializerOptions _options;
    public const string BASE_URL = "http://api.service.example/api";

    public BaseClientService(IHttpClientFactory httpClientFactory)
    {
        _httpClientFactory = httpClientFactory;
        // The client must exist before the token header is set on it below.
        _client = GetHttpClient();
        _options = new JsonSerializerOptions {
            Converters = {new JsonStringEnumConverter()},
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        };

         // A stored token is applied at construction so requests made before any ProcessRequest
         // call are already authorized.
         var model = RuntimeStorage.Instance().AuthResponse;
         if (model != null && model.Body != null && !string.IsNullOrEmpty(model.Body.Token))
         {
             _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", model.Body.Token);   
         }
    }
    /// <summary>
    /// Each service instance gets its own client from the factory under the name "APIClient".
    /// </summary>
    private HttpClient GetHttpClient() => _httpClientFactory.CreateClient("APIClient");

    public string Environment
    {
        get
        {
            // UAT is tested first because its host also contains the substring checked for DEV;
            // anything matching neither counts as PROD.
            var url = _client.BaseAddress.AbsoluteUri;
            if (url.Contains("uat.service.example")) return "UAT";
            if (url.Contains("service.example")) return "DEV";
            return "PROD";
        }   
    }

    public async Task<ApiResponse<T>> ProcessRequest<T>(string url, string method,
        object content = null)
    {
        try
        {
            // The authenticate call keeps whatever header the client already has, while other
            // calls take the latest stored token, since the header persists on the shared client.
            if (!url.Contains("account/authenticate"))
            {
                var model = RuntimeStorage.Instance().AuthResponse;
                if (model != null && model.Body != null && !string.IsNullOrEmpty(model.Body.Token))
                {
                    _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", model.Body.Token);   
                }
            }

            switch (method)
            {
                case "GET":
                    return await Deserialize<T>(await _client.GetAsync(url));
                case "POST":
                {
                    // POST, PATCH and PUT need a body; this exception is caught below and returned
                    // as a failed response.
                    if (content == null) 
                        throw new Exception("content is not specified"); 
                    StringContent stringContent = new StringContent(JsonSerializer.Serialize(content, _options),
                        Encoding.UTF8, "application/json");
                    return await Deserialize<T>(await _client.PostAsync(url, stringContent));
                }
                case "PATCH":
                {
                    if (content == null) 
                        throw new Exception("content is not specified"); 
                    StringContent stringContent = new StringContent(JsonSerializer.Serialize(content, _options),
                        Encoding.UTF8, "application/json");
                    return await Deserialize<T>(await _client.PatchAsync(url, stringContent));
                }
                case "PUT":
                {
                    if (content == null) 
                        throw new Exception("content is not specified"); 
                    StringContent stringContent = new StringContent(JsonSerializer.Serialize(content, _options),
                        Encoding.UTF8, "application/json");
                    return await Deserialize<T>(await _client.PutAsync(url, stringContent));
                }
                case "DELETE":
                {
                    return await Deserialize<T>(await _client.DeleteAsync(url));
                }
                default:
                    throw new Exception("Unsupported method: " + method);
            }

        }
        catch (Exception e)
        {
            // Any exception, including an unsupported verb or a missing body, is reported to
            // Sentry and returned as a failure with the fixed code 423 and the exception message.
            SentrySdk.CaptureException(e);
            return new ApiResponse<T> {
                ErrorCode = 423,
                Error = e.Message,
                Success = false,
            };
        }
    }

    private async Task<ApiResponse<T>> Deserialize<T>(HttpResponseMessage response)
    {
        // Error statuses return their code and reason phrase without reading the body, so a 404
        // gives ErrorCode 404. An UnprocessableEntity reply is still parsed, so the server's own
        // error payload reaches the caller.
        if (!response.IsSuccessStatusCode && response.StatusCode != System.Net.HttpStatusCode.UnprocessableEntity) {
            return new ApiResponse<T> {
                Error = response.ReasonPhrase,
                ErrorCode = (int) response.StatusCode,
                Success = false,
            };
        }

        var callback = JsonSerializer.Deserialize<ApiResponse<T>>(await response.Content.ReadAsStringAsync(), _options); 
        // A body of JSON null deserializes to null and gets this fallback.
        return callback ?? new ApiResponse<T>{Error = "CAST response error", ErrorCode = 423, Success = false};
    }
}

namespace ixviRo
{
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Net.Http;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Threading.Tasks;

	/// <summary>
	/// Client for the calveMex API Service
	/// https://doc.taxes.gov.il/he/Pages/InvoicesOpenApiServices.aspx
	/// </summary>
	public class calveMex
	{
		#region Endpoints
		public const string LongtimeAccess_Authorize_Endpoint = @"longtimetoken/oauth2/authorize";
		const string LongtimeAccess_Token_Endpoint = @"longtimetoken/oauth2/token";
		const string GeneralInformation_MinimumAmount_Endpoint = @"general-information/v1/MinimumAmount";
		const string InvoiceInformation_Details_Endpoint = @"invoice-information/v2/details";
		const string InvoiceInformation_ConfirmationNumber_Endpoint = @"invoice-information/v2/confirmationNumber";
		const string Invoices_Approval_Enpoint = @"Invoices/v2/Approval";
		const string MultiInvoices_MultiApproval_Enpoint = "Multi-invoices/v2/MultiApproval";
		const string OpenAccess_Endpoint = @"openaccess";
		const string EmergencyInvoices_Approval_Endpoint = @"emergency-invoices/v1/Approval";
		const string EmergencyInvoices_ConfirmationNumbers_Endpoint = @"emergency-invoices/v1/ConfirmationNumbers";
		const string InvoiceDecision_Cancel_Endpoint = @"InvoiceDecisionApi/v1/Cancel";
		const string InvoiceDecision_Continue_Endpoint = @"InvoiceDecisionApi/v1/Continue";
		const string InvoiceDecision_FurtherObjection_Endpoint = @"InvoiceDecisionApi/v1/FurtherObjection";
		const string DonationsReport_Endpoint = @"Donations/v1/Report";
		#endregion Endpoints

		string base_url;
		int tries;
		int delayMilliseconds;


		/// <summary>
		/// Null properties are left out of request JSON instead of being sent as null. Optional
		/// fields rely on this.
		/// </summary>
		static readonly JsonSerializerSettings IgnoreNullValues = new JsonSerializerSettings
		{
			NullValueHandling = NullValueHandling.Ignore
		};

		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="base_url">Base URL for API</param>
		/// <param name="tries">Number of reties for failed request</param>
		/// <param name="delayMilliseconds">Number of miliseconds to wait before retrying</param>
		public calveMex(string base_url, int tries = 5, int delayMilliseconds = 5)
		{
			// A trailing slash is added so that endpoint paths can be joined by plain string
			// concatenation.
			if (!base_url.EndsWith("/")) // No direct resource uri
				base_url += "/"; // add resource unspecified

			this.base_url = base_url;
			this.tries = tries;
			this.delayMilliseconds = delayMilliseconds;
		}

		/// <summary>
		/// Wrapper for HttpClient.Send with retries and expections on HttpStatusCode.Unauthorized
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		private async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
		{
			// Up to 'tries' passes are made. Each failed pass other than 401 or 406 takes one from
			// the count, waits delayMilliseconds and records the exception. With tries = 5, five
			// failures end in calveMexRetriesExceeded. With tries = 0 or less the loop never runs, and
			// that exception is thrown with an empty error list.
			int attempts = this.tries;
			List<Exception> errors = new List<Exception>();
			while (attempts > 0)
			{
				try
				{
					// A new HttpClient is made and disposed on every pass, so no connection state
					// carries from one attempt to the next.
					using (var client = new HttpClient())
					{
						var response = await client.SendAsync(await CloneRequestAsync(request));
						if (response.StatusCode == HttpStatusCode.Unauthorized)
							throw new calveMexUnauthorized();

						if (response.StatusCode == HttpStatusCode.NotAcceptable)
							throw new calveMexNotAcceptable();

						if (response.StatusCode == HttpStatusCode.InternalServerError)
						{
							var responseContent = await response.Content.ReadAsStringAsync();
							// Some 500 responses are retried and some are not. Only a JSON body
							// that matches all three markers (httpcode 500, "url open error",
							// "could not connect to endpoint") throws, and that throw goes to the
							// generic catch, which retries. Any other 500 is returned to the
							// caller without a retry.
							if (responseContent.StartsWith("{") &&
								responseContent.EndsWith("}") &&
								Regex.IsMatch(responseContent, @"""httpcode""\s?:\s?500", RegexOptions.IgnoreCase) &&
								Regex.IsMatch(responseContent, @"""httpmessage""\s?:\s?""url open error""", RegexOptions.IgnoreCase) &&
								Regex.IsMatch(responseContent, @"""moreinformation""\s?:\s?""could not connect to endpoint""", RegexOptions.IgnoreCase)
							)
							{
								throw new Exception("500");
							}
						}

						if (response.StatusCode == HttpStatusCode.OK)
						{
							var responseContent = await response.Content.ReadAsStringAsync();
							// The service can send HTTP 200 with a 406 "not acceptable" body. This
							// turns that into the same calveMexNotAcceptable as a real 406, so it is
							// also not retried.
							if (responseContent.StartsWith("{") &&
								responseContent.EndsWith("}") &&
								Regex.IsMatch(responseContent, @"""status""\s?:\s?406", RegexOptions.IgnoreCase) &&
								Regex.IsMatch(responseContent, @"""message""\s?:\s?""not acceptable""", RegexOptions.IgnoreCase)
							)
							{
								throw new calveMexNotAcceptable();
							}
						}
						// Every status not handled above, 4xx and 5xx included, is returned as is.
						// Each caller decides how to read it.
						return response;
					}
				}
				catch (calveMexUnauthorized) // Do not retry any attempts if this is a 401
				{
					throw;
				}
				catch (calveMexNotAcceptable) // Do not retry any attempts if this is a 406
				{
					throw;
				}
				catch (Exception ex)
				{
					attempts--;
					await Task.Delay(this.delayMilliseconds);
					errors.Add(ex);
				}
			}
			// The first recorded failure becomes the inner exception. The full list is kept in
			// Errors.
			throw new calveMexRetriesExceeded(attempts, errors.FirstOrDefault(), errors);
		}

		/// <summary>
		/// Builds a fresh copy of the request so that each pass sends its own message.
		/// </summary>
		private static async Task<HttpRequestMessage> CloneRequestAsync(HttpRequestMessage request)
		{
			var clone = new HttpRequestMessage(request.Method, request.RequestUri);
			foreach (var header in request.Headers)
				clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
			if (request.Content != null)
			{
				var bytes = await request.Content.ReadAsByteArrayAsync();
				clone.Content = new ByteArrayContent(bytes);
				foreach (var header in request.Content.Headers)
					clone.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			return clone;
		}

		/// <summary>
		/// Request Access and Refresh tokens using OAuth2
		/// </summary>
		/// <param name="auth_code">Authorization code provided by the HTTP server by redirect from the login page.</param>
		/// <param name="client_id">The Client ID that was generated during the app registration.</param>
		/// <param name="client_secret">The Client Secret that was generated during the app registration.</param>
		/// <param name="redirect_uri">The Redirect URL that was sent in the authorize request.</param>
		/// <param name="scope">The scope for the Access Request. It must be one of the values supported by the API. Currently only 'scope' is supported.</param>
		/// <returns>Issued access and refresh tokens bundle</returns>
		public async Task<Token> GetTokenAsync(
			string auth_code,
			string client_id,
			string client_secret,
			string redirect_uri,
			string scope = "scope"
		)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url + LongtimeAccess_Token_Endpoint),
					Method = HttpMethod.Post,
					Content = new FormUrlEncodedContent(new Dictionary<string, string>
					{
						{"grant_type", "authorization_code"},
						{"code", auth_code},
						{"redirect_uri", redirect_uri},
						{"scope", scope}
					})
				};

				// The client credentials go in a Basic header as base64 of "id:secret". The
				// refresh flow sends them in the form body instead.
				request.Headers.Add(
					"Authorization",
					$"Basic {Convert.ToBase64String(Encoding.UTF8.GetBytes($"{client_id}:{client_secret}"))}");

				DTOs.TokenResponse tokenResponse;
				using (var response = await this.SendAsync(request))
				{
					response.EnsureSuccessStatusCode();
					tokenResponse = JsonConvert.DeserializeObject<DTOs.TokenResponse>(await response.Content.ReadAsStringAsync());
				}
				return tokenResponse.ToToken();
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}


		/// <summary>
		/// Refreshes a Long-Time Access Token
		/// </summary>
		/// <param name="token">issued by <see cref="GetTokenAsync"/></param>
		/// <param name="client_id">The Client ID that was generated during the app registration.</param>
		/// <param name="client_secret">The Client Secret that was generated during the app registration.</param>
		/// <param name="scope">The scope for the Access Request. It must be one of the values supported by the API. Currently only 'scope' is supported.</param>
		public async Task<Token> RefreshTokenAsync(
			Token token,
			string client_id,
			string client_secret,
			string scope = "scope"
		)
		{
			try
			{
				var request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url + LongtimeAccess_Token_Endpoint),
					Method = HttpMethod.Post,
					Content = new FormUrlEncodedContent(new Dictionary<string, string>
					{
						{ "grant_type", "refresh_token" },
						{ "scope", scope },
						{ "refresh_token", token.RefreshToken },
						{ "client_id", client_id },
						{ "client_secret", client_secret }
					})
				};

				DTOs.TokenResponse tokenResponse;
				using (var response = await this.SendAsync(request))
				{
					// The body is read before EnsureSuccessStatusCode so the 400 error text can be
					// checked.
					string content = await response.Content.ReadAsStringAsync();
					// A refresh token that was already used or revoked comes back as 400
					// invalid_grant. This is raised as its own calvemexRefreshTokenInvalid so the
					// caller knows to start a new authorization instead of retrying. Any other 400
					// falls to EnsureSuccessStatusCode and is wrapped as Unknown.
					if (response.StatusCode == HttpStatusCode.BadRequest
						&& content.Contains(@"""error"":""invalid_grant""")
						&& content.Contains(@"refresh_token was used before or revoked"))
					{
						throw new calvemexRefreshTokenInvalid();
					}
					response.EnsureSuccessStatusCode();
					tokenResponse = JsonConvert.DeserializeObject<DTOs.TokenResponse>(content);
				}
				return tokenResponse.ToToken();
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}

		/// <summary>
		/// Verifies the server is up and running and accepting connections. Should always return true.
		/// </summary>
		public async Task<bool> CheckConnectionAsync()
		{
			try
			{
				using (var client = new HttpClient())
				using (var response = await client.GetAsync(this.base_url + OpenAccess_Endpoint))
				{
					// This makes a single GET, with no retries and no token. Any status other than
					// 200 gives false, and a network failure becomes calveMexError.Unknown.
					return response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}


		/// <summary>
		/// Retrieves the latest minimum invoice amount by VAT rate (included in the 
		/// authorized user report and information table)
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task<int> GetMinimumAmountAsync(Token token)
		{
			try
			{
				var request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url + GeneralInformation_MinimumAmount_Endpoint),
					Method = HttpMethod.Get
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");

				DTOs.MinimumAmountResponse result;
				using (var response = await this.SendAsync(request))
				{
					string resultString = await response.Content.ReadAsStringAsync();
					// The body is read before the status check. A non-success status throws and is
					// wrapped as Unknown.
					response.EnsureSuccessStatusCode();
					result = JsonConvert.DeserializeObject<DTOs.MinimumAmountResponse>(resultString);
				}
				// The minimum amount is returned as an int taken from Message.value.
				return result.Message.value;
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}


		/// <summary>
		/// Retrieves a set of unassigned numbers for issuing emergency invoices. 
		/// There is a maximum quantity for which you can get.
		/// Getting the maximum quantity: a service consumer who has received the maximum quantity of numbers, after "burning" a number, 
		/// is not able to receive additional numbers and will be able to receive them only after all the previously received numbers 
		/// have been assigned (the numbers are "burned" and opened in the software and assigned) and until an additional / new request.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="VatNum">The customer's VAT Number </param>
		/// <returns></returns>
		public async Task<IEnumerable<string>> GetEmergencyNumbersAsync(Token token, int VatNum)
		{
			try
			{
				var parameters = new DTOs.EmergencyNumbersRequest
				{
					Vat_Number = VatNum
				};

				var requestContent = JsonConvert.SerializeObject(parameters);

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url + EmergencyInvoices_ConfirmationNumbers_Endpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");
				DTOs.EmergencyNumbersResponse response;
				using (var httpResponse = await this.SendAsync(request))
				{
					// An empty path is passed, so this response is never written to disk.
					response = await ResponseReader.GetResultAsync<DTOs.EmergencyNumbersResponse>(httpResponse, "");
				}
				return response.Message;
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}

		/// <summary>
		/// Sends an invoice for approval prior to issuing an invoice.
		/// </summary>
		/// <param name="token"></param>
		/// <param name="invoice"></param>
		/// <param name="pathRequestJson">If not empty, the path where the request will be written</param>
		/// <param name="pathResponseJson">If not empty, the path where the response will be written</param>
		/// <returns></returns>
		public async Task<DTOs.InvoiceApprovalResponse> GetInvoiceApprovalAsync(Token token, InvoiceData invoice, string pathRequestJson = "", string pathResponseJson = "")
		{
			try
			{
				DTOs.InvoiceApprovalRequest parameters = new DTOs.InvoiceApprovalRequest(invoice);
				var requestContent = JsonConvert.SerializeObject(parameters, IgnoreNullValues);
				// The debug dump is best-effort. A bad path or I/O error is ignored so that it
				// never stops the request.
				if (!string.IsNullOrEmpty(pathRequestJson))
					try { File.WriteAllText(pathRequestJson, requestContent); }
					catch { }// invalid request will blow up on the next step

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url.Replace("openapi.taxes.gov.il", "ita-api.taxes.gov.il") + Invoices_Approval_Enpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");
				using (var response = await this.SendAsync(request))
				{
					// requestContent is reused here to hold the response body. From this point on
					// it no longer holds the request.
					requestContent = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrWhiteSpace(pathResponseJson))
						try { File.WriteAllText(pathResponseJson, requestContent); }
						catch { }
					// The body is tried against several shapes in order, and the first that gives
					// a valid result or a non-empty error message wins. Each try swallows its own
					// parse failure so the next shape still gets a chance.
					try
					{

						var jsonResponse = JsonConvert.DeserializeObject<DTOs.InvoiceApprovalResponse>(requestContent);
						if (((DTOs.IResponse)jsonResponse).IsValid)
							return jsonResponse;

						// An approval response that is not valid but carries an error message is
						// still returned. The caller checks the status rather than catching an
						// exception.
						if (!string.IsNullOrEmpty(((DTOs.IError)jsonResponse).ErrorMessage))
							return jsonResponse;
					}
					catch { }
					try
					{ 
						var errorResponse = (DTOs.IError)JsonConvert.DeserializeObject<DTOs.InvoiceErrorResponse>(requestContent);
						if (!string.IsNullOrEmpty(errorResponse.ErrorMessage))
							return new DTOs.InvoiceApprovalResponse
							{
								Status = errorResponse.ErrorCode,
								Confirmation_Number = "0",
								Message = errorResponse.ErrorMessage
							};
					}
					catch { }
					try
					{ 
						var errorResponse = (DTOs.IError) JsonConvert.DeserializeObject<DTOs.ErrorResponse>(requestContent);
						if (!string.IsNullOrEmpty(errorResponse.ErrorMessage))
							return new DTOs.InvoiceApprovalResponse
							{
								Status = errorResponse.ErrorCode,
								Confirmation_Number = "0",
								Message = errorResponse.ErrorMessage
							};
					}
					catch { }
					try
					{ 
						var errorResponse = (DTOs.IError) JsonConvert.DeserializeObject<DTOs.MultipleErrorsResponse>(requestContent);
						if (!string.IsNullOrEmpty(errorResponse.ErrorMessage))
							return new DTOs.InvoiceApprovalResponse
							{
								Status = errorResponse.ErrorCode,
								Confirmation_Number = "0",
								Message = errorResponse.ErrorMessage
							};
					}
					catch { }
					try
					{ 
						var errorResponse = (DTOs.IError) JsonConvert.DeserializeObject<DTOs.HttpErrorResponse>(requestContent);
						if (!string.IsNullOrEmpty(errorResponse.ErrorMessage))
							return new DTOs.InvoiceApprovalResponse
							{
								Status = errorResponse.ErrorCode,
								Confirmation_Number = "0",
								Message = errorResponse.ErrorMessage
							};
					}
					catch { }


					// This is reached only if no shape parsed with a message. The raw body goes
					// into the exception text.
					throw new calveMexUnexpectedResponse(requestContent);
				}
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}


		/// <summary>
		/// Sends multiple invoices for approval prior to issue
		/// </summary>
		/// <param name="token">Access token</param>
		/// <param name="invoices">List of invoices for multi-approval</param>
		/// <param name="pathRequestJson">If not empty, the path where the request will be written</param>
		/// <param name="pathResponseJson">If not empty, the path where the response will be written</param>
		/// <returns></returns>
		public async Task<DTOs.MultiInvoiceApprovalResponse> GetMultiInvoiceAprrovalAsync(Token token, IEnumerable<InvoiceData> invoices, string pathRequestJson = "", string pathResponseJson = "")
		{
			try
			{
				DTOs.MultiInvoiceApprovalRequest parameters = new DTOs.MultiInvoiceApprovalRequest(invoices.Select(i => new DTOs.InvoiceApprovalRequest(i)));
				var requestContent = JsonConvert.SerializeObject(parameters, IgnoreNullValues);
				if (!string.IsNullOrEmpty(pathRequestJson))
					try { File.WriteAllText(pathRequestJson, requestContent); }
					catch { } // invalid request will blow up on the next step

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url.Replace("openapi.taxes.gov.il", "ita-api.taxes.gov.il") + MultiInvoices_MultiApproval_Enpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");
				using (var response = await this.SendAsync(request))
				{
					requestContent = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrWhiteSpace(pathResponseJson))
						try { File.WriteAllText(pathResponseJson, requestContent); }
						catch { }
				}

				try
				{
					// Unlike the single approval, the body is parsed straight into the multi
					// response. Error-shaped bodies are not mapped, and a parse failure becomes
					// calveMexUnexpectedResponse with the raw body.
					return JsonConvert.DeserializeObject<DTOs.MultiInvoiceApprovalResponse>(requestContent);
				}
				catch
				{
					throw new calveMexUnexpectedResponse(requestContent);
				}
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}

		/// <summary>
		/// Transmits a donation report
		/// </summary>
		/// <param name="token">Access token</param>
		/// <param name="donation">Donation to report</param>
		/// <param name="pathRequestJson">If not empty, the path where the request will be written</param>
		/// <param name="pathResponseJson">If not empty, the path where the response will be written</param>
		public async Task<DTOs.DonationApprovalResponse> TransmitDonationReportAsync(Token token, DonationReport donation, string pathRequestJson = "", string pathResponseJson = "")
		{
			try
			{
				DTOs.DonationReportRequest parameters = new DTOs.DonationReportRequest(donation);
				var requestContent = JsonConvert.SerializeObject(parameters, IgnoreNullValues);
				if (!string.IsNullOrEmpty(pathRequestJson))
					try { File.WriteAllText(pathRequestJson, requestContent); }
					catch { }

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url + DonationsReport_Endpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");
				using (var response = await this.SendAsync(request))
				{
					requestContent = await response.Content.ReadAsStringAsync();
					if (!string.IsNullOrWhiteSpace(pathResponseJson))
						try { File.WriteAllText(pathResponseJson, requestContent); }
						catch { }
					try
					{ 
						var jsonResponse = JsonConvert.DeserializeObject<DTOs.DonationApprovalResponse>(requestContent);
						if (((DTOs.IResponse)jsonResponse).IsValid)
							return jsonResponse;

						if (!string.IsNullOrEmpty(((DTOs.IError)jsonResponse).ErrorMessage))
							return jsonResponse;
					}
					catch { }
					throw new calveMexUnexpectedResponse(requestContent);
				}
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}

		/// <summary>
		/// Transmits an invoice decision of "cancel", "continue" or "objection".
		/// </summary>
		/// <param name="token">Access token</param>
		/// <param name="decision">Decision</param>
		/// <param name="pathRequestJson">If not empty, the path where the request will be written</param>
		/// <param name="pathResponseJson">If not empty, the path where the response will be written</param>
		public async Task<DTOs.ChoiceResponse> TransmitInvoiceDecisionAsync(Token token, InvoiceDecision decision, string pathRequestJson = "", string pathResponseJson = "")
		{
			try
			{
				var parameters = new DTOs.ChoiceRequest(decision);
				string endpoint;
				// The decision type picks the endpoint. The request body is the same for all
				// three.
				switch (decision.choice)
				{
					case InvoiceDecision.DecisionType.Cancel: endpoint = InvoiceDecision_Cancel_Endpoint; break;
					case InvoiceDecision.DecisionType.Continue: endpoint = InvoiceDecision_Continue_Endpoint; break;
					case InvoiceDecision.DecisionType.FurtherObjection: endpoint = InvoiceDecision_FurtherObjection_Endpoint; break;
					// An enum value outside the three known ones is rejected before anything is
					// sent.
					default: throw new calveMexInvalidParameter(nameof(decision.choice), decision.choice.ToString());
				}
				
				var requestContent = JsonConvert.SerializeObject(parameters, IgnoreNullValues);
				if (!string.IsNullOrEmpty(pathRequestJson))
					try { File.WriteAllText(pathRequestJson, requestContent); }
					catch { }

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url.Replace("openapi.taxes.gov.il", "ita-api.taxes.gov.il") + endpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");
				DTOs.ChoiceResponse response;
				using (var httpResponse = await this.SendAsync(request))
				{
					response = await ResponseReader.GetResultAsync<DTOs.ChoiceResponse>(httpResponse, "");
				}
				return response;
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}

		/// <summary>
		/// Sends a emergency invoice numbers for approval.
		/// </summary>
		/// <param name="token">Access token</param>
		/// <param name="invoice">Emergency invoice</param>
		/// <param name="pathRequestJson">If not empty, the path where the request will be written</param>
		/// <param name="pathResponseJson">If not empty, the path where the response will be written</param>
		public async Task<string> TrasmintEmergencyInvoiceAsync(Token token, EmergencyInvoiceData invoice, string pathRequestJson = "", string pathResponseJson = "")
		{
			try
			{
				DTOs.InvoiceApprovalRequest parameters = new DTOs.InvoiceApprovalRequest(invoice);
				var requestContent = JsonConvert.SerializeObject(parameters, IgnoreNullValues);
				if (!string.IsNullOrEmpty(pathRequestJson))
					try { File.WriteAllText(pathRequestJson, requestContent); }
					catch { } // invalid request will blow up on the next step

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url + EmergencyInvoices_Approval_Endpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");
				DTOs.InvoiceApprovalResponse response;
				using (var httpResponse = await this.SendAsync(request))
				{
					response = await ResponseReader.GetResultAsync<DTOs.InvoiceApprovalResponse>(httpResponse, pathResponseJson);
				}

				// Only the confirmation number is returned. Status and message from the response
				// are dropped.
				return response.Confirmation_Number;
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}

		/// <summary>
		/// Returns finer detail about a specific invoice
		/// </summary>
		/// <param name="token"></param>
		/// <param name="confirmationNumber">This is your internal invoice identification number in the program, used to identify the invoice in the program.</param>
		/// <param name="customerVatNumber">The customer's VAT Number</param>
		/// <param name="issuerVatNumber">The VAT Number of the person issuing the invoice.</param>
		/// <param name="pathRequestJson">If not empty, the path where the request will be written</param>
		/// <param name="pathResponseJson">If not empty, the path where the response will be written</param>
		public async Task<InvoiceData> GetInvoiceDetailsAsync(Token token, string confirmationNumber, int customerVatNumber, int? issuerVatNumber = null, string pathRequestJson = "", string pathResponseJson = "")
		{
			try
			{
				var parameters = new DTOs.InvoiceDetailsRequest
				{
					confirmation_number = confirmationNumber,
					customer_vat_number = customerVatNumber,
					vat_number = issuerVatNumber,
				};
				string requestContent = JsonConvert.SerializeObject(parameters, IgnoreNullValues);
				if (!string.IsNullOrEmpty(pathRequestJson))
					try { File.WriteAllText(pathRequestJson, requestContent); }
					catch { }

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url.Replace("openapi.taxes.gov.il", "ita-api.taxes.gov.il") + InvoiceInformation_Details_Endpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");

				DTOs.InvoiceDetailsResponse result;
				using (var response = await this.SendAsync(request))
				{
					result = await ResponseReader.GetResultAsync<DTOs.InvoiceDetailsResponse>(response, pathResponseJson);
				}
				return result.ToInvoiceData();
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}

		/// <summary>
		/// Returns the invoice's confirmation number and detailed finer detail
		/// </summary>
		/// <param name="token"></param>
		/// <param name="customerVatNumber">The customer's VAT Number</param>
		/// <param name="issuerVatNumber">The VAT Number of the person issuing the invoice</param>
		/// <param name="paymentAmount">Before discount</param>
		/// <param name="vatAmount">VAT</param>
		/// <param name="invoiceDate"></param>
		/// <param name="invoiceReferenceNumber">Contractor's internal reference</param>
		/// <param name="pathRequestJson">If not empty, the path where the request will be written</param>
		/// <param name="pathResponseJson">If not empty, the path where the response will be written</param>
		public async Task<DTOs.SearchInvoiceConfirmationResponse> SearchConfirmationNumber(Token token,
			int customerVatNumber,
			int issuerVatNumber,
			double paymentAmount,
			double vatAmount,
			DateTime invoiceDate,
			string invoiceReferenceNumber = null,
			string pathRequestJson = "",
			string pathResponseJson = ""
			)
		{
			try
			{
				var parameters = new DTOs.SearchInvoiceConfirmationRequest
				{
					Customer_VAT_Number = customerVatNumber,
					Vat_Number = issuerVatNumber,
					Payment_Amount = paymentAmount,
					VAT_Amount = vatAmount,
					Invoice_Date = invoiceDate.ToString(@"yyyy-MM-dd"),
					Invoice_Reference_Number = (string.IsNullOrEmpty(invoiceReferenceNumber) ? null : invoiceReferenceNumber),
				};
				string requestContent = JsonConvert.SerializeObject(parameters, IgnoreNullValues);
				if (!string.IsNullOrEmpty(pathRequestJson))
					try { File.WriteAllText(pathRequestJson, requestContent); }
					catch { }

				HttpRequestMessage request = new HttpRequestMessage
				{
					RequestUri = new Uri(base_url.Replace("openapi.taxes.gov.il", "ita-api.taxes.gov.il") + InvoiceInformation_ConfirmationNumber_Endpoint),
					Method = HttpMethod.Post,
					Content = new StringContent(requestContent, Encoding.UTF8, "application/json")
				};
				request.Headers.Add("Authorization", $"Bearer {token.AccessToken}");
				DTOs.SearchInvoiceConfirmationResponse result;
				using (var response = await this.SendAsync(request))
				{
					result = await ResponseReader.GetResultAsync<DTOs.SearchInvoiceConfirmationResponse>(response, pathResponseJson);
				}
				return result;
			}
			catch (calveMexError)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw calveMexError.Unknown(ex);
			}
		}
	}

	/// <summary>
	/// All library errors derive from this type. Public methods rethrow it unchanged and wrap
	/// anything else as Unknown.
	/// </summary>
	[Serializable]
	public class calveMexError : Exception
	{
		public static calveMexError Unknown() { return new calveMexError("Unknown Error"); }
		public static calveMexError Unknown(Exception inner) { return new calveMexError("Unknown Error", inner); }

		protected calveMexError() { }
		protected calveMexError(string message) : base(message) { }
		protected calveMexError(string message, Exception innerException) : base(message, innerException) { }
		protected calveMexError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Two errors compare equal when their messages match, whatever their concrete type.
		/// </summary>
		public static bool operator ==(calveMexError lhs, calveMexError rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return true;
			if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
				return false;
			return lhs.Message == rhs.Message;
		}
		public static bool operator !=(calveMexError lhs, calveMexError rhs)
		{
			return !(lhs == rhs);
		}
		public override bool Equals(object obj)
		{
			return obj is calveMexError && (this == (obj as calveMexError));
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// Thrown if bad API Key provided in header (401)
	/// </summary>
	public class calveMexUnauthorized : calveMexError
	{
		internal calveMexUnauthorized() : base("Unauthorised") { }
	}

	/// <summary>
	/// Thrown if old technical key is used and a new one needs to be retrieved.
	/// </summary>
	public class calvemexRefreshTokenInvalid : calveMexError
	{
		internal calvemexRefreshTokenInvalid() : base("RefreshTokenInvalid") { }
	}

	/// <summary>
	/// Thrown if you provided an invalid parameter
	/// </summary>
	public class calveMexInvalidParameter : calveMexError
	{
		internal calveMexInvalidParameter(string message) : base(message) { }
		internal calveMexInvalidParameter(string parameterName, string value)
			: base($"Invalid Parameter {parameterName}: `{value}`.") { }
	}

	/// <summary>
	/// Thrown if the server rejects the request as not acceptable (406)
	/// </summary>
	public class calveMexNotAcceptable : calveMexError
	{
		internal calveMexNotAcceptable() : base("NotAcceptable") { }
	}

	public class calveMexInvoiceNotFound : calveMexError
	{
		internal calveMexInvoiceNotFound() : base("Cannot retrieve information") { }
	}


	/// <summary>
	/// Thrown when the server rejects a request
	/// </summary>
	public class calveMexBadRequest : calveMexError
	{
		internal calveMexBadRequest(string message) : base(message) { }
	}

	/// <summary>
	/// Thrown when the server response is not in the expected format
	/// </summary>
	public class calveMexUnexpectedResponse : calveMexError
	{
		internal calveMexUnexpectedResponse(string content) : base($"Server response was not in the expected format: `{content}`") { }
	}

	/// <summary>
	/// Thrown when the maximum number of attemps have been made.
	/// </summary>
	public class calveMexRetriesExceeded : calveMexError
	{
		private Exception[] _errors;
		public int Retries { get; set; }
		/// <summary>
		/// A new list is returned on each call, so callers cannot change the stored array.
		/// </summary>
		public IEnumerable<Exception> Errors { get { return _errors.ToList(); } }

		internal calveMexRetriesExceeded(int retries, Exception innerException, IEnumerable<Exception> errors)
			: base("RetriesExceeded", innerException)
		{
			Retries = retries;
			_errors = errors.ToArray();
		}
	}

	/// <summary>
	/// This converter only writes. It emits a digit-only string as a raw JSON number, without
	/// quotes.
	/// </summary>
	internal class NumericConverter : JsonConverter<string>
	{
		private uint? _size;
		public NumericConverter(int size)
		{
			// A size of zero or less means there is no length limit.
			_size = (size > 0 ? (uint)size : (uint?)null);
		}

		public override bool CanRead => false;

		public override string ReadJson(JsonReader reader, Type objectType, string existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			throw new NotImplementedException("CanRead is false");
		}

		public override void WriteJson(JsonWriter writer, string value, JsonSerializer serializer)
		{
			// The length is checked first. A string of "12345" with size 4 fails here before the
			// digit check.
			if (_size.HasValue && _size > 0 && value.Length > (int)(_size.Value))
			{
				throw new calveMexInvalidParameter($"value cannot exceed length of {_size.Value}");
			}
			// An empty string, or one with any non-digit such as "-" or ".", is rejected.
			// Otherwise the raw write would produce invalid JSON.
			if (value.Length == 0 || value.Any(c => !(char.IsDigit(c))))
			{
				throw new calveMexInvalidParameter("value is not numeric");
			}
			// The value is written unquoted, so leading zeros are sent as they stand in the number
			// token.
			writer.WriteRawValue(value);
		}
	}
}
